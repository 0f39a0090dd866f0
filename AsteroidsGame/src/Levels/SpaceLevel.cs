/*
 * Runs the space level's wave loop. When no asteroids remain, it shows a "Wave: n" banner and
 * waits about 2.5 seconds of game time. It then removes the banner and asks the asteroid factory
 * for that wave's asteroids. The constructor loads the level's graphics, adds a lives label to the
 * HUD and starts wave 1. Each update also advances the factory and opens the pause menu when
 * Escape is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoGameObjects;
using AsteroidsGame.Game_Objects;


namespace AsteroidsGame.Levels
{
    public class SpaceLevel : RhinoLevel
    {
        private int _waveCount = 0;
        /// <summary>
        /// True while the wave banner is showing. _waveStartCount sums the elapsed milliseconds
        /// during that time.
        /// </summary>
        private bool _waveStart = false;
        private int _waveStartCount = 0;

        public SpaceLevel()
        {
            RhinoEntityManager.Instance.AddEntities(RhinoXNA.RhinoUtilities.RhinoLoader.GetGraphics(
                "LoadFiles\\ContentLoad.properties","LoadFiles\\Space.lfi"));
            RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD.RhinoHUDManager.Instance.AddEntity(new HUDText(new List<string>() { "HUDText", "Fonts\\HUDFont", "HUD-Lives", 
                "Lives:", "L200", "T50", "0", "1.0", "1.0", "0.6", "true" }));
            _inputBinding = new RhinoXNA.RhinoUtilities.InputBinding(Keyboard.GetState(), Mouse.GetState());
            GenerateNewWave();
        }

        private void GenerateNewWave()
        {
            _waveStart = true;
            _waveCount++;
            RhinoEntityManager.Instance.AddEntity(new HUDText(new List<string>() { "HUDText", "Fonts\\WaveFont", "WaveText", 
                "Wave: " + _waveCount.ToString(), "CENTER", "C-200", "0", "1.0", "1.0", "0.6", "true" }));
        }

        #region RhinoLevel implements
        protected override void UpdateImpl(GameTime gameTime)
        {
            // The !_waveStart test keeps a new wave from starting on every frame while the current
            // wave's asteroids are still waiting to be generated.
            if (AsteroidFactory.Instance.Asteroids.Count <= 0 && !_waveStart)
            {
                GenerateNewWave();
            }
            if (_waveStart)
            {
                _waveStartCount += gameTime.ElapsedGameTime.Milliseconds;
                // Example: at 16 ms per frame the banner stays for 157 frames (2512 ms) before the
                // asteroids appear.
                if (_waveStartCount >= 2500)
                {
                    _waveStart = false;
                    _waveStartCount = 0;
                    RhinoEntityManager.Instance.RemoveEntity("WaveText");
                    AsteroidFactory.Instance.GenerateDefaultAsteroids(_waveCount);
                }
            }
            AsteroidFactory.Instance.Update(gameTime);
            if (_inputBinding.CheckKeyDown(Keyboard.GetState(), Keys.Escape))
            {
                RhinoXNAAdapter.Instance.AddNewMenu(new Menus.PauseMenu());
            }
            _inputBinding.Update();
        }

        protected override void RenderImpl()
        {
            AsteroidFactory.Instance.Render();
        }
        #endregion
    }
}
