using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RhinoXNA.RhinoUtilities
{
    /// <summary>
    /// A class to act as an updating object for Menus and/or Levels.
    /// </summary>
    public class InputBinding
    {
        /// <summary>
        /// These hold the previous frame's state, and CheckKeyDown and CheckKeyUp compare a new
        /// state against them.
        /// </summary>
        KeyboardState _oldBoardState;
        MouseState _oldMouseState;
        List<GamePadState> _oldControllerStates;

        /// <summary>
        /// Creates a new InputBinding - which is used in both menus and levels for key events
        /// </summary>
        /// <param name="keyboard">The initial state of the keyboard</param>
        /// <param name="mouse">The initial state of the mouse</param>
        public InputBinding(KeyboardState keyboard, MouseState mouse)
        {
            _oldBoardState = keyboard;
            _oldMouseState = mouse;
            // With no controllers given the list stays empty, and Update then skips every pad.
            _oldControllerStates = new List<GamePadState>();
        }

        /// <summary>
        /// Creates a new InputBinding - which is used in both menus and levels for key events
        /// </summary>
        /// <param name="keyboard">The initial state of the keyboard</param>
        /// <param name="mouse">The initial state of the mouse</param>
        /// <param name="controllers">A list of the initial controller states, 4 max, 1 min</param>
        public InputBinding(KeyboardState keyboard, MouseState mouse, List<GamePadState> controllers)
        {
            _oldBoardState = keyboard;
            _oldMouseState = mouse;
            // The caller's list is stored directly, so it is the same list that Update overwrites.
            _oldControllerStates = controllers;
        }

        /// <summary>
        /// This should be called inside the Update method of the level or menu you want to use input in
        /// </summary>
        public void Update()
        {
            // Update overwrites the old state, so call it after the checks for this frame, not
            // before, or every check compares a frame against itself.
            _oldBoardState = Keyboard.GetState();
            _oldMouseState = Mouse.GetState();

            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                int actualIndex = 1;

                switch (index)
                {
                    case PlayerIndex.One:
                        actualIndex = 1;
                        break;
                    case PlayerIndex.Two:
                        actualIndex = 2;
                        break;
                    case PlayerIndex.Three:
                        actualIndex = 3;
                        break;
                    case PlayerIndex.Four:
                        actualIndex = 4;
                        break;
                }

                // Only pads that have a slot are refreshed; for example a list of two refreshes
                // players One and Two and skips Three and Four.
                if (actualIndex <= _oldControllerStates.Count)
                {
                    _oldControllerStates[actualIndex - 1] = GamePad.GetState(index);
                }
            }
        }

        /// <summary>
        /// Checks if a key was pressed, only returns true once then false until it is depressed
        /// </summary>
        /// <param name="keyboard">the new keyboardstate to check</param>
        /// <param name="key">the key to check if it was pressed</param>
        /// <returns></returns>
        public Boolean CheckKeyDown(KeyboardState keyboard, Keys key)
        {
            // True only on the frame the key goes from up to down, so holding the key fires once.
            if (keyboard.IsKeyDown(key) && !_oldBoardState.IsKeyDown(key))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks if a key is releaqsed, only returns true once then false until it is pressed.
        /// </summary>
        /// <param name="keyboard">the new keyboardstate to check</param>
        /// <param name="key">the key to check if it was released</param>
        /// <returns></returns>
        public Boolean CheckKeyUp(KeyboardState keyboard, Keys key)
        {
            // True only on the frame the key goes from down to up.
            if (keyboard.IsKeyUp(key) && !_oldBoardState.IsKeyUp(key))
                return true;
            else
                return false;
        }
    }
}
