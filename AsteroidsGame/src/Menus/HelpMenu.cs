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
    /// Description: This class is the help menu for the game.
    /// </summary>
    public class HelpMenu : RhinoMenu
    {
        /// <summary>
        /// Description: This is the default constructor for the help menu.
        /// </summary>
        public HelpMenu()
        {
            // The help screen's items are listed in its own load file.
            _menuItems = RhinoLoader.GetMenuItems("LoadFiles\\ContentLoad.properties", "LoadFiles\\HelpMenu.lfi");
            _inputBinding = new InputBinding(Keyboard.GetState(), Mouse.GetState());
            // Pushing HelpMenu keeps the state below it on the stack, so Escape can return to it.
            StateManager.Instance.Push(GameState.HelpMenu);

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

            // Escape removes both the top menu and the top state, and these two stacks must stay
            // in step.
            if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.Escape))
            {
                RhinoXNAAdapter.Instance.RemoveTopMenu();
                StateManager.Instance.Pop();
            }
            // Updating after the check keeps one Escape press from closing more than one menu.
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
