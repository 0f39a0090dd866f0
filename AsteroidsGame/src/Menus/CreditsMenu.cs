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
    /// Description: This class is the credits menu for the game.
    /// </summary>
    public class CreditsMenu : RhinoMenu
    {
        /// <summary>
        /// Description: This is the default constructor for the credits menu.
        /// </summary>
        public CreditsMenu()
        {
            // The credits screen's items are listed in its own load file.
            _menuItems = RhinoLoader.GetMenuItems("LoadFiles\\ContentLoad.properties", "LoadFiles\\CreditsMenu.lfi");
            _inputBinding = new InputBinding(Keyboard.GetState(), Mouse.GetState());
            // Pushing CreditsMenu leaves the previous state below it, to be restored by the Pop on
            // Escape.
            StateManager.Instance.Push(GameState.CreditsMenu);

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
       
            // The menu and the state are popped together, so the menu stack and the state stack
            // stay matched.
            if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.Escape))
            {
                RhinoXNAAdapter.Instance.RemoveTopMenu();
                StateManager.Instance.Pop();
            }
            // The binding updates after the check so a single press registers only once.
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
