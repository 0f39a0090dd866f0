/*
 * Builds and moves one drifting, spinning asteroid. A fresh asteroid picks one of four off-screen
 * spawn bands at random. It retries until it overlaps none of the asteroids already held by
 * AsteroidFactory; otherwise health, heading and a sideways offset are read from the parameter
 * list. Both paths then roll a spin rate and a per-frame speed, which Animate applies each frame,
 * wrapping the asteroid to the opposite edge once it has fully left the safe screen area.
 */
using System;
using System.Collections.Generic;
using RhinoXNA.RhinoGraphics.Rhino2D;
using Microsoft.Xna.Framework;
using AsteroidsGame.Utilities;
using RhinoXNA;
using RhinoXNA.RhinoGameObjects;
using Microsoft.Xna.Framework.Input;

namespace AsteroidsGame.Game_Objects
{
    public class Asteroid : SpriteEntity
    {
        #region Class Variables
        /// <summary>
        /// Heading that Animate multiplies by _movementSpeed each frame, so its length scales how
        /// far the asteroid travels per frame.
        /// </summary>
        private Vector2 _movementDir;
        /// <summary>
        /// _movementSpeed is pixels per Animate call, not scaled by elapsed time;
        /// _rotationMultiplier is degrees of spin per second.
        /// </summary>
        private int _movementSpeed, _rotationMultiplier;
        /// <summary>
        /// Set only in the constructor, to the same value as Health, and exposed read-only through
        /// MaxHealth.
        /// </summary>
        private int _maxHealth;
        #endregion

        #region Class Properties
        public int Health { get; set; }
        public int MaxHealth
        {
            get { return _maxHealth; }
        }

        public Vector2 MovementDirection
        {
            get { return _movementDir; }
            set { _movementDir = value; }
        }

        public Asteroid LastCollision { get; set; }
        #endregion

        /// <summary>
        /// With isBrandNew true the asteroid is placed at random off screen; with false,
        /// parameters[14] to [17] give health, heading X and Y and a sideways offset, applied to
        /// the Position held after the base constructor.
        /// </summary>
        public Asteroid(List<string> parameters, bool isBrandNew)
            : base(parameters)
        {
            if (isBrandNew)
            {
                float speed;
                float angleOffset;
                float randomDir;
                Matrix matrix;
                
                // The whole random placement repeats while any asteroid already in
                // AsteroidFactory.Instance.Asteroids intersects this one's BasicBoundingBox.
                do
                {
                    //Create random movement in either direction
                    speed = RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.RandomInt(10, 30), RhinoXNAAdapter.Instance.RandomInt(50, 100));
                    if (speed % 2 == 0)
                        speed = 1;
                    else
                        speed = -1;

                    // angleOffset, 10 to 170 degrees, is added to or subtracted from each side's
                    // base angle of 90, 270, 0 or 360 degrees.
                    angleOffset = RhinoXNAAdapter.Instance.RandomInt(10, 170);
                    // randomDir picks the spawn band: above 750 to the right of the screen, 501 to
                    // 750 to the left, 251 to 500 below and 250 or less above, each 300 to 500
                    // pixels outside SCREEN_SAFE.
                    randomDir = RhinoXNAAdapter.Instance.RandomInt(1, 1001);
                    matrix = Matrix.Identity;
                    _movementDir = new Vector2();

                    //Create direction based off of which position it starts in
                    if (randomDir > 500)
                    {
                        if (randomDir > 750)
                        {
                            Position = new Vector2(RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.SCREEN_SAFE.Right + 300, RhinoXNAAdapter.Instance.SCREEN_SAFE.Right + 500),
                                RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.SCREEN_SAFE.Top, RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom));
                            matrix = Matrix.CreateTranslation(new Vector3(Position, 1)) * Matrix.CreateRotationY(MathHelper.ToRadians(90 + angleOffset));
                        }
                        else
                        {
                            Position = new Vector2(RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.SCREEN_SAFE.Left - 500, RhinoXNAAdapter.Instance.SCREEN_SAFE.Left - 300),
                                RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.SCREEN_SAFE.Top, RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom));
                            matrix = Matrix.CreateTranslation(new Vector3(Position, 1)) * Matrix.CreateRotationY(MathHelper.ToRadians(270 + angleOffset));
                        }
                    }
                    else
                    {
                        if (randomDir > 250)
                        {
                            Position = new Vector2(RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.SCREEN_SAFE.Left, RhinoXNAAdapter.Instance.SCREEN_SAFE.Right),
                                RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom + 300, RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom + 500));
                            matrix = Matrix.CreateTranslation(new Vector3(Position, 1)) * Matrix.CreateRotationY(MathHelper.ToRadians(angleOffset));
                        }
                        else
                        {
                            Position = new Vector2(RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.SCREEN_SAFE.Left, RhinoXNAAdapter.Instance.SCREEN_SAFE.Right),
                                RhinoXNAAdapter.Instance.RandomInt(RhinoXNAAdapter.Instance.SCREEN_SAFE.Top - 500, RhinoXNAAdapter.Instance.SCREEN_SAFE.Top - 300));
                            matrix = Matrix.CreateTranslation(new Vector3(Position, 1)) * Matrix.CreateRotationY(MathHelper.ToRadians(360 - angleOffset));
                        }
                    }
                    // The heading is the spawn position run through the translation and Y-axis
                    // rotation; Normalize then makes it unit length so _movementSpeed alone sets
                    // the pace.
                    _movementDir = Vector2.Transform(Position, matrix);
                    _movementDir.Normalize();
                    // A fresh asteroid starts with 4 health, and MaxHealth matches it.
                    Health = _maxHealth = 4;
                } while (AsteroidFactory.Instance.Asteroids.Exists(a => a.BasicBoundingBox.Intersects(BasicBoundingBox)));
            }
            else
            {
                // Convert.ToInt32 throws a FormatException on a non-numeric entry, as float.Parse
                // does on the next line.
                Health = _maxHealth = Convert.ToInt32(parameters[14]);
                _movementDir = new Vector2(float.Parse(parameters[15]), float.Parse(parameters[16]));
                // parameters[17] multiplies half the Width: with Width 64, a value of 1 moves the
                // asteroid 32 pixels right, -1 moves it 32 pixels left, and 0 leaves it in place.
                Position = new Vector2(Position.X + Convert.ToInt32(parameters[17]) * (Width / 2), Position.Y);
            }

            // The upper bound is itself random, between 100 and 150, so the spin rate lands
            // between 20 and that bound, in degrees per second.
            _rotationMultiplier = RhinoXNAAdapter.Instance.RandomInt(20, RhinoXNAAdapter.Instance.RandomInt(100, 150));
            // Drawn once per asteroid and kept for its whole life.
            _movementSpeed = RhinoXNAAdapter.Instance.RandomInt(4, 9);
        }

        protected override void Animate(GameTime gameTime)
        {
            // Spin scales with elapsed time: at 1/60 s per frame and a multiplier of 120, Rotation
            // grows by 2 degrees per frame.
            Rotation += MathHelper.ToRadians((float)gameTime.ElapsedGameTime.TotalSeconds * _rotationMultiplier);
            // Movement ignores elapsed time: a speed of 6 and heading (0.6, 0.8) move the asteroid
            // 3.6 right and 4.8 down on every call.
            Position = new Vector2(Position.X + _movementSpeed * _movementDir.X, Position.Y + _movementSpeed * _movementDir.Y);
            bool inY = false, inX = false;
            // The vertical test uses 0 as the top: with Height 64 and Y at -40, Y + 32 = -8 < 0,
            // so Y becomes SCREEN_SAFE.Bottom + 32.
            if (Position.Y + (Height / 2) < 0 && !inY)
            {
                // This puts its top edge exactly on Bottom, so the next frame's test of Y -
                // Height/2 > Bottom is false and it can drift back in.
                Position = new Vector2(Position.X, RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom + (Height / 2));
                inY = true;
            }
            else if (Position.Y - (Height / 2) > RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom && !inY)
            {
                Position = new Vector2(Position.X, RhinoXNAAdapter.Instance.SCREEN_SAFE.Top - (Height / 2));
                inY = true;
            }
            // The horizontal wrap works the same way against SCREEN_SAFE.Left and Right: the far
            // edge must be past the border before the asteroid reappears just outside the opposite
            // side.
            if (Position.X - (Width / 2) > RhinoXNAAdapter.Instance.SCREEN_SAFE.Right && !inX)
            {
                Position = new Vector2(RhinoXNAAdapter.Instance.SCREEN_SAFE.Left - (Width / 2), Position.Y);
                inX = true;
            }
            else if (Position.X + (Width / 2) < RhinoXNAAdapter.Instance.SCREEN_SAFE.Left && !inX)
            {
                Position = new Vector2(RhinoXNAAdapter.Instance.SCREEN_SAFE.Right + (Width / 2), Position.Y);
                inX = true;
            }
        }
    }
}
