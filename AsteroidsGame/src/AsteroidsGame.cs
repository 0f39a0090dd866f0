using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using AsteroidsGame.Menus;
using AsteroidsGame.Game_Objects;

using AsteroidsGame.Base_Objects;
using RhinoXNA;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using RhinoXNA.RhinoGraphics.Rhino2D;

namespace AsteroidsGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class AsteroidsGame : Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        public AsteroidsGame()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize() { base.Initialize(); }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Setup has to run before any menu is added, because the menus load content and draw
            // through the adapter.
            RhinoXNAAdapter.Instance.Setup(Content, graphics, spriteBatch, 1280, 720);

            // The new main menu is added as the first entry on the menu stack.
            RhinoXNAAdapter.Instance.AddNewMenu(new MainMenu());

            GameAudioEngine.Instance.PlayTitleTrack();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent() { }

        /// <summary>
        /// Description: This method resets the game to a state where the game can start a new instance.
        /// </summary>
        private void ResetGame()
        {
            // Menus are removed before the level and entities are cleared, and a fresh main menu
            // is only added after everything else is emptied.
            RhinoXNAAdapter.Instance.RemoveAllMenus();
            // The old states go too, or InGame stays on the stack and Draw builds a level under
            // the new main menu.
            StateManager.Instance.Clear();
            RhinoXNAAdapter.Instance.ResetLevel();
            RhinoEntityManager.Instance.Clear();
            RhinoHUDManager.Instance.Clear();
            // The asteroid list lives in a singleton outside the entity manager, so it must be
            // emptied separately or old rocks would carry into the next game.
            AsteroidFactory.Instance.Clear();
            RhinoXNAAdapter.Instance.AddNewMenu(new MainMenu());
        }

        /// <summary>
        /// This method updates the game.
        /// </summary>
        /// <param name="gameTime">a game time object</param>
        protected override void Update(GameTime gameTime)
        {
            // Only the top state is acted on here, while Draw checks the whole stack, so a menu
            // pushed over the game still shows the level beneath it.
            switch (StateManager.Instance.Peek())
            {

                case GameState.InGame:
                    // The level is created lazily the first time InGame is on top, and the menus
                    // are dropped then so they stop updating.
                    if (RhinoXNAAdapter.Instance.Level == null)
                    {
                        RhinoXNAAdapter.Instance.RemoveAllMenus();
                        RhinoXNAAdapter.Instance.AddNewLevel(new Levels.SpaceLevel());
                    }
                    RhinoXNAAdapter.Instance.Level.Update(gameTime);
                    break;




                // ForceQuit exits on the update that sees it on top of the state stack.
                case GameState.ForceQuit:
                    Exit();
                    break;



                case GameState.MainMenu:
                case GameState.Paused:
                case GameState.CreditsMenu:
                case GameState.HelpMenu:
                case GameState.GameOver:

                    RhinoXNAAdapter.Instance.UpdateMenus(gameTime);
                    break;

                // Reset is handled only when it sits on top, which GameOverMenu arranges by
                // pushing it.
                case GameState.Reset:
                    ResetGame();
                    break;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This method draws the screen with the proper textures.
        /// </summary>
        /// <param name="gameTime">a game time object</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            // Contains rather than Peek lets a paused game keep drawing its level under the pause
            // menu.
            if (StateManager.Instance.Contains(GameState.InGame))
            {
                if (RhinoXNAAdapter.Instance.Level == null)
                {
                    // Draw can run before Update has created the level, so the level may also be
                    // created here.
                    RhinoXNAAdapter.Instance.AddNewLevel(new Levels.SpaceLevel());
                }

                RhinoXNAAdapter.Instance.DrawLevel();
            }

            // Menus are drawn after the level so they appear on top of it.
            if (StateManager.Instance.Contains(GameState.MainMenu)  ||
                StateManager.Instance.Contains(GameState.CreditsMenu) ||
                StateManager.Instance.Contains(GameState.Paused) ||
                StateManager.Instance.Contains(GameState.HelpMenu) ||
                StateManager.Instance.Contains(GameState.GameOver))
            {
                RhinoXNAAdapter.Instance.DrawMenus();
            }

            base.Draw(gameTime);
        }
    }
}
