/*
 * Runs the player's ship each frame: W, A, S and D move and turn it, it wraps across screen edges,
 * Space spawns a Bullet, and it is checked against every asteroid in AsteroidFactory. A hit costs
 * a life, redraws the HUD lives counter, spawns an Explosion and returns the ship to the centre.
 * There it blinks and cannot be hit for two seconds; after the last life a GameOverMenu is added.
 * Animate, BlinkResettingShip and ResetShip share the reset timers and the lives count through
 * fields.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RhinoXNA.RhinoGraphics.Rhino2D;
using Microsoft.Xna.Framework.Input;
using RhinoXNA.RhinoUtilities;
using AsteroidsGame.Utilities;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using RhinoXNA.RhinoGraphics;
using RhinoXNA;
using AsteroidsGame.Base_Objects;
using AsteroidsGame.Menus;

namespace AsteroidsGame.Game_Objects
{
    public class Ship : SpriteEntity
    {
        /// <summary>
        /// Created from the keyboard and mouse state at construction; Animate asks it about Space
        /// and calls its Update at the end of each frame.
        /// </summary>
        private InputBinding _input;


        //Movment
        private Vector2 _movementSpeed = new Vector2(5,5);
        /// <summary>
        /// Unit heading; (0, -1) points up the screen, since XNA screen Y grows downward.
        /// </summary>
        private Vector2 _movementDir = new Vector2(0,-1);
        /// <summary>
        /// Starts true, so a new ship blinks and skips collision checks for its first two seconds,
        /// as it does after each crash.
        /// </summary>
        private bool _isResetting = true;
        /// <summary>
        /// _resetTime and _blinkTime count milliseconds since the reset began and since the last
        /// visibility toggle.
        /// </summary>
        private float _resetTime = 0;
        private float _blinkTime = 0;
        /// <summary>
        /// Each asteroid hit takes one life; 0 or less brings up the GameOverMenu.
        /// </summary>
        private int _livesLeft = 3;
        /// <summary>
        /// Counts the shots fired, so each bullet gets a handle of its own.
        /// </summary>
        private int _shotNumber = 0;

        /// <summary>
        /// DrawLives runs here so the HUD shows the starting count before any hit.
        /// </summary>
        public Ship(List<string> parameters)
            : base(parameters)
        {
            _input = new InputBinding(Keyboard.GetState(), Mouse.GetState());
            DrawLives();
        }

        private void DrawLives()
        {
            // The counter text is rebuilt rather than edited: the entity with handle LivesCount is
            // removed, and a new HUDText with the current count is added under the same handle at
            // layer 0.6.
            RhinoHUDManager.Instance.RemoveEntity("LivesCount");
            RhinoHUDManager.Instance.AddEntity(new HUDText(new List<string> { "HUDLives", "Fonts\\HUDFont", "LivesCount", _livesLeft.ToString(), "L240", "T50", "0", "1.0", "1.0", "0.6", "true" }));
        }

        private void ResetShip()
        {
            // Only the flag and the position change; the timers are left as they are, and both are
            // 0 after a finished reset.
            _isResetting = true;
            Position = new Vector2(RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.X, RhinoXNAAdapter.Instance.SCREEN_SAFE.Center.Y);
        }

        private void BlinkResettingShip(GameTime gameTime)
        {
            if (_isResetting)
            {
                // Milliseconds is the whole-millisecond part of the frame time; at about 16 ms per
                // frame the ship toggles every 13th frame, and the reset ends after about 125
                // frames.
                _resetTime += gameTime.ElapsedGameTime.Milliseconds; _blinkTime += gameTime.ElapsedGameTime.Milliseconds;
                if (_blinkTime >= 200)
                {
                    Ship ship = (Ship)RhinoEntityManager.Instance.Entities.Find(rg => rg.Handle == this.Handle);
                    ship.isVisible = !ship.isVisible;
                    _blinkTime = 0;
                }

                // The reset ends with the ship forced visible, whichever state the last toggle
                // left it in.
                if (_resetTime >= 2000)
                {
                    _isResetting = false;
                    _resetTime = 0;
                    Ship ship = (Ship)RhinoEntityManager.Instance.Entities.Find(rg => rg.Handle == this.Handle);
                    ship.isVisible = true;
                }
            }
        }

        private void UpdatePositionData(KeyboardState kbs)
        {
            // W and S each move one full _movementSpeed step per frame along or against the
            // heading; holding both leaves the ship where it was.
            if (kbs.IsKeyDown(Keys.W))
                Position = new Vector2(Position.X + _movementDir.X * _movementSpeed.X, Position.Y + _movementDir.Y * _movementSpeed.Y);
            if (kbs.IsKeyDown(Keys.S))
                Position = new Vector2(Position.X - _movementDir.X * _movementSpeed.X, Position.Y - _movementDir.Y * _movementSpeed.Y);
        }

        private void UpdateRotationData(KeyboardState kbs)
        {
            // A and D each turn 5 degrees per frame; holding both returns to the same angle.
            if (kbs.IsKeyDown(Keys.A))
            {
                Rotation -= MathHelper.ToRadians(5);
                // The heading is the ship's starting direction (0, -1) turned by Rotation, the
                // angle the sprite is drawn at.
                _movementDir = Vector2.Transform(new Vector2(0, -1), Matrix.CreateRotationZ(Rotation));
                // Normalized so movement speed stays at _movementSpeed; a rotation keeps the length,
                // so this only clears rounding.
                _movementDir.Normalize();
            }
            if (kbs.IsKeyDown(Keys.D))
            {
                Rotation += MathHelper.ToRadians(5);
                _movementDir = Vector2.Transform(new Vector2(0, -1), Matrix.CreateRotationZ(Rotation));
                _movementDir.Normalize();
            }
        }

        protected override void Animate(GameTime gameTime)
        {
            KeyboardState kbs = Keyboard.GetState();

            BlinkResettingShip(gameTime);

            UpdatePositionData(kbs);
            // The position is copied to a local because a property cannot be passed by ref;
            // WrapScreen adjusts the copy, which is then written back.
            Vector2 resultingPos = Position;
            ScreenAreaUtility.WrapScreen(ref resultingPos, Dimensions);
            Position = resultingPos;

            // Turning comes after moving, so a new heading takes effect in the next frame's
            // movement.
            UpdateRotationData(kbs);

            //make a shot
            if (_input.CheckKeyDown(kbs, Keys.Space))
            {
                List<string> parameters = new List<string>();
                // Each bullet's handle is numbered by its shot, since a bullet removes itself by
                // handle.
                parameters.Add("Bullet");parameters.Add("Sprites\\shot"); parameters.Add("bullet" + _shotNumber++); parameters.Add(Position.X.ToString()); parameters.Add(Position.Y.ToString());
                // Rotation is sent as whole degrees, e.g. -0.0873 rad becomes -5, followed by
                // scale 1.0, 1.0 and layer 0.7; the next line appends the ship's heading for the
                // bullet to travel along.
                parameters.Add(Convert.ToInt32(MathHelper.ToDegrees(Rotation)).ToString()); parameters.Add("1.0"); parameters.Add("1.0"); parameters.Add("0.7"); parameters.Add("true"); parameters.Add("0"); parameters.Add("0");parameters.Add("WIDTH");parameters.Add("HEIGHT");
                parameters.Add(_movementDir.X.ToString()); parameters.Add(_movementDir.Y.ToString());
                
                RhinoEntityManager.Instance.AddEntity(new Bullet(parameters));
                GameAudioEngine.Instance.PlayShotSound();
            }

            // Collisions are tested only outside the reset period, which keeps the ship immune
            // while it blinks.
            if (!_isResetting)
            {
                //check if hit anything
                for (int i = 0; i < AsteroidFactory.Instance.Asteroids.Count; i++)
                {
                    // A crash costs one life, so the loop stops at the first hit, before the
                    // ship is tested again at its reset place.
                    if (BasicBoundingBox.Intersects(AsteroidFactory.Instance.Asteroids[i].BasicBoundingBox))
                    {
                        _livesLeft--;
                        DrawLives();

                        List<string> parameters = new List<string>();
                        // Same layout as the bullet's list without a heading; the explosion takes
                        // the ship's position and angle at impact.
                        parameters.Add("Explosion"); parameters.Add("Sprites\\explosion");parameters.Add("explosion"); parameters.Add(Position.X.ToString()); parameters.Add(Position.Y.ToString());
                        parameters.Add(Convert.ToInt32(MathHelper.ToDegrees(Rotation)).ToString()); parameters.Add("1.0"); parameters.Add("1.0"); parameters.Add("0.7"); parameters.Add("true"); parameters.Add("0"); parameters.Add("0"); parameters.Add("WIDTH"); parameters.Add("HEIGHT");
                        RhinoEntityManager.Instance.AddEntity(new Explosion(parameters));
                        GameAudioEngine.Instance.PlayExplosionSound();
                        // ResetShip sets _isResetting, so from the next frame the collision loop
                        // is skipped for two seconds.
                        ResetShip();
                        break;
                    }
                }

                // Tested right after the loop, inside the same block, so the frame that takes the
                // last life also adds the GameOverMenu.
                if (_livesLeft <= 0)
                    RhinoXNAAdapter.Instance.AddNewMenu(new GameOverMenu());
            }

            // Runs at the end of every Animate call, after the frame's Space check.
            _input.Update();
        }
    }
}
