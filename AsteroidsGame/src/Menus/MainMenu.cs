/*
 * Runs the title menu: it loads its items from the MainMenu load file and moves a focus marker
 * between four entries with W and S. Enter starts the game, slides out to the help or credits
 * menu, or requests a quit. A slide runs over several Update calls: transDir holds its direction,
 * and TransitionMenu moves the items one step per call, opens the next menu at the far end, then
 * slides back. Update does any of this only while GameState.MainMenu is on top of the state stack.
 */
using Microsoft.Xna.Framework;
using AsteroidsGame.Base_Objects;
using RhinoXNA.RhinoUtilities;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA;
using Microsoft.Xna.Framework.Input;

namespace AsteroidsGame.Menus
{
    public class MainMenu : RhinoMenu
    {
        /// <summary>
        /// Selected entry, 1 to 4, kept in step with the MM-Focus sprite's 100-pixel moves: 1
        /// starts the game, 2 opens help, 3 opens credits, and 4 falls to the quit case.
        /// </summary>
        private int _focusIndex = 1;
        /// <summary>
        /// Total sideways shift of the items in pixels; it changes only in steps of 20 from 0,
        /// which lets the Center case land exactly on 0.
        /// </summary>
        private float _slideOffset = 0;
        /// <summary>
        /// None means no slide; any other value makes Update advance the slide instead of reading
        /// input.
        /// </summary>
        private Transition transDir = Transition.None;

        public MainMenu()
            : base()
        {
            _menuItems = RhinoLoader.GetMenuItems("LoadFiles\\ContentLoad.properties", "LoadFiles\\MainMenu.lfi");
            // Pushing MainMenu here is what lets the Peek test in Update pass for this menu.
            StateManager.Instance.Push(GameState.MainMenu);
            _inputBinding = new InputBinding(Keyboard.GetState(), Mouse.GetState());
            _focusIndex = 1;
        }

        public override void Update(GameTime gameTime)
        {
            if (StateManager.Instance.Peek() == GameState.MainMenu)
            {
                // During a slide the items are not updated and keys are not read, so Enter, W and
                // S do nothing until transDir is back to None.
                if (transDir != Transition.None)
                    TransitionMenu(transDir);
                else
                {
                    foreach (IMenuItem item in _menuItems)
                        item.Update(gameTime);

                    if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.Enter))
                    {
                        switch (_focusIndex)
                        {
                            // Starting the game pushes InGame and then removes every menu, this
                            // one included.
                            case 1:
                                StateManager.Instance.Push(GameState.InGame);
                                RhinoXNAAdapter.Instance.RemoveAllMenus();
                                break;
                            case 2:
                                // Only the first slide step runs now; transDir carries the rest to
                                // later Update calls.
                                TransitionMenu(Transition.Right);
                                break;
                            case 3:
                                TransitionMenu(Transition.Left);
                                break;
                            // Any other index, which the W and S limits make 4, pushes ForceQuit.
                            default:
                                StateManager.Instance.Push(GameState.ForceQuit);
                                break;
                        }
                    }

                    if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.S))
                    {
                        // The marker moves 100 pixels down per step and stops at entry 4; the W
                        // branch mirrors this up to entry 1.
                        if (_focusIndex < 4)
                        {
                            IMenuItem item = _menuItems.Find(mi => mi.Sprite.Handle == "MM-Focus");
                            item.Sprite.Position = new Vector2(item.Sprite.Position.X, item.Sprite.Position.Y + 100);
                            _focusIndex++;
                        }
                    }

                    if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.W))
                    {
                        if (_focusIndex > 1)
                        {
                            IMenuItem item = _menuItems.Find(mi => mi.Sprite.Handle == "MM-Focus");
                            item.Sprite.Position = new Vector2(item.Sprite.Position.X, item.Sprite.Position.Y - 100);
                            _focusIndex--;
                        }
                    }
                    // The binding is updated only outside slides and only while this menu's state
                    // is on top.
                    _inputBinding.Update();
                }
            }
        }

        /// <summary>
        /// Slides every item except the nebula background 20 pixels per call; _slideOffset tracks
        /// the total shift. Left and Right overshoot to -420 or 420 before opening the next menu,
        /// then Center walks back to 0 in 20-pixel steps and ends the slide.
        /// </summary>
        private void TransitionMenu(Transition trans)
        {
            transDir = trans;
            switch (transDir)
            {
                case Transition.Left:
                    // The test passes down to -400, so the last step takes _slideOffset to -420;
                    // the next call adds CreditsMenu and switches to Center in the same step, so
                    // the menu is added once.
                    if (_slideOffset >= -400)
                    {
                        foreach (IMenuItem item in _menuItems.FindAll(mi => mi.Sprite.Handle != "nebula"))
                            item.Sprite.Position = new Vector2(item.Sprite.Position.X - 20, item.Sprite.Position.Y);
                        _slideOffset -= 20;
                    }
                    else
                    {
                        transDir = Transition.Center;
                        RhinoXNAAdapter.Instance.AddNewMenu(new CreditsMenu());
                    }
                    break;
                case Transition.Right:
                    if (_slideOffset <= 400)
                    {
                        foreach (IMenuItem item in _menuItems.FindAll(mi => mi.Sprite.Handle != "nebula"))
                            item.Sprite.Position = new Vector2(item.Sprite.Position.X + 20, item.Sprite.Position.Y);
                        _slideOffset += 20;
                    }
                    else
                    {
                        transDir = Transition.Center;
                        RhinoXNAAdapter.Instance.AddNewMenu(new HelpMenu());
                    }
                    break;
                case Transition.Center:
                    // Example: from -420, 21 Center calls add 20 each to reach 0, and a 22nd sets
                    // None.
                    if (_slideOffset == 0)
                        transDir = Transition.None;
                    else
                    {
                        if (_slideOffset <= 0)
                        {
                            foreach (IMenuItem item in _menuItems.FindAll(mi => mi.Sprite.Handle != "nebula"))
                                item.Sprite.Position = new Vector2(item.Sprite.Position.X + 20, item.Sprite.Position.Y);
                            _slideOffset += 20;
                        }
                        else if (_slideOffset >= 0)
                        {
                            foreach (IMenuItem item in _menuItems.FindAll(mi => mi.Sprite.Handle != "nebula"))
                                item.Sprite.Position = new Vector2(item.Sprite.Position.X - 20, item.Sprite.Position.Y);
                            _slideOffset -= 20;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Every item is drawn, the nebula included, whether or not a slide is running.
        /// </summary>
        public override void Render()
        {
            foreach (IMenuItem item in _menuItems)
                item.Render();
        }
    }
}
