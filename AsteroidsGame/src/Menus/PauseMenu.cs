/*
 * Shows the pause menu and pushes GameState.Paused when built. Each Update reads Enter to push
 * GameState.Reset and Escape to remove the top menu and pop the state, then updates the menu
 * items.
 */
using Microsoft.Xna.Framework;
using RhinoXNA.RhinoUtilities;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA;
using Microsoft.Xna.Framework.Input;
using AsteroidsGame.Base_Objects;

namespace AsteroidsGame.Menus
{
    public class PauseMenu : RhinoMenu
    {
        public PauseMenu()
            : base()
        {
            _menuItems = RhinoLoader.GetMenuItems("LoadFiles\\ContentLoad.properties", "LoadFiles\\PauseMenu.lfi");
            _inputBinding = new InputBinding(Keyboard.GetState(), Mouse.GetState());
            StateManager.Instance.Push(GameState.Paused);
        }

        public override void Update(GameTime gameTime)
        {
            // Enter pushes Reset but leaves this menu in place; pressing Enter and Escape in the
            // same frame does both.
            if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.Enter))
                StateManager.Instance.Push(GameState.Reset);

            if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.Escape))
            {
                RhinoXNAAdapter.Instance.RemoveTopMenu();
                StateManager.Instance.Pop();
            }

            foreach (IMenuItem item in _menuItems)
                item.Update(gameTime);

            _inputBinding.Update();
        }

        public override void Render()
        {
            foreach (IMenuItem item in _menuItems)
                item.Render();
        }
    }
}
