using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoUtilities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RhinoXNA;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using AsteroidsGame.Base_Objects;
using AsteroidsGame.Game_Objects;

namespace AsteroidsGame.Menus
{
    /// <summary>
    /// Description: This class is the game over menu for the game.
    /// </summary>
    public class GameOverMenu : RhinoMenu
    {
        /// <summary>
        /// Description: This is the default constructor for the game over menu.
        /// </summary>
        public GameOverMenu()
        {
            // Menu contents come from load files, so the items and layout change there rather than
            // in this class.
            _menuItems = RhinoLoader.GetMenuItems("LoadFiles\\ContentLoad.properties", "LoadFiles\\GameOverMenu.lfi");
            _inputBinding = new InputBinding(Keyboard.GetState(), Mouse.GetState());
            // Building the menu pushes the GameOver state itself, so creating it is enough to
            // switch states.
            StateManager.Instance.Push(GameState.GameOver);
        }

        /// <summary>
        /// This method updates this menu.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            foreach (var item in _menuItems)
            {
                item.Update(gameTime);
            }

            // The binding keeps the previous keyboard state, so holding Enter triggers only once
            // until it is released.
            if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.Enter))
            {
                // Reset is pushed rather than acted on here, and the game loop runs ResetGame on
                // the next update.
                StateManager.Instance.Push(GameState.Reset);
                
            }
            // The binding must update after the key check, or the stored state would already hold
            // this frame's press.
            _inputBinding.Update();
        }

        /// <summary>
        /// This method draws the sprites on the screen.
        /// </summary>
        public override void Render()
        {
            foreach (var item in _menuItems)
            {
                item.Render();
            }
        }

    }
}
