using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA;
using RhinoXNA.RhinoUtilities;

using RhinoXNA.RhinoGameObjects;

using AsteroidsGame.Base_Objects;

namespace AsteroidsGame.Game_Objects {
    /// <summary>
    /// Description: This is the bullet type for the player weapon.
    /// </summary>
    public class Bullet : DrawableProjectile
    {
        private Vector2 _movementDirection;
        public Vector2 MovementDirection { get { return _movementDirection; } set { _movementDirection = value; } }
        /// <summary>
        /// Lifetime in milliseconds; the bullet is removed once it reaches 2500.
        /// </summary>
        float _life = 0f;

        /// <summary>
        /// Description: This is the bullets constructor.
        /// </summary>
        /// <param name="parameters">a list of string parameters</param>
        public Bullet(List<string> parameters)
			: base(parameters) {
            // Speed is in pixels per update, not per second, so movement depends on the frame
            // rate.
            MovementSpeed = 8f;
            
            // Parameters 14 and 15 hold the direction, after the shared sprite values.
            MovementDirection = new Vector2(float.Parse(parameters[14]), float.Parse(parameters[15]));
                    }

        /// <summary>
        /// This method updates the bullet.
        /// </summary>
        /// <param name="gameTime">the game time object</param>
        protected override void Animate(GameTime gameTime)
        {
            _life += gameTime.ElapsedGameTime.Milliseconds;
            Position = new Vector2(Position.X + MovementDirection.X * MovementSpeed, Position.Y + MovementDirection.Y * MovementSpeed);

            for (var i = 0; i < AsteroidFactory.Instance.Asteroids.Count; ++i)
            {
                // A split changes the list, which is safe because the loop ends at the first
                // hit.
                var a = AsteroidFactory.Instance.Asteroids[i];
                if (BasicBoundingBox.Intersects(a.BasicBoundingBox))
                {
                    
                    // The bullet is spent by its first hit, so it damages no other rock.
                    a.Health -= 1;
                    if (!(a.Health > 0))
                    {
                        AsteroidFactory.Instance.SplitAsteroid(a);
                    }

                    RhinoEntityManager.Instance.RemoveEntity(Handle);
                    break;
                }

            }

            // These flags are reset every update, so they only keep one wrap per axis from
            // happening within this call.
            var horizontalCheck = false;
            var verticalCheck = false;

            // The wrap waits until the sprite is fully off one edge, then places it just past the
            // opposite edge.
            if (Position.Y + Height / 2 < 0 && !verticalCheck)
            {
                Position = new Vector2(Position.X, RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom + Height / 2);
                verticalCheck = true;
            }
            else if ((Position.Y - Height / 2) > RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom && !verticalCheck)
            {
                Position = new Vector2(Position.X, RhinoXNAAdapter.Instance.SCREEN_SAFE.Top - Height / 2);
                verticalCheck = true;
            }

            if (Position.X - Width / 2 > RhinoXNAAdapter.Instance.SCREEN_SAFE.Right && !horizontalCheck)
            {
                Position = new Vector2(RhinoXNAAdapter.Instance.SCREEN_SAFE.Left - Width / 2, Position.Y);
                horizontalCheck = true;
            }
            else if ((Position.X + Width / 2) < RhinoXNAAdapter.Instance.SCREEN_SAFE.Left && !horizontalCheck)
            {
                Position = new Vector2(RhinoXNAAdapter.Instance.SCREEN_SAFE.Right + Width / 2, Position.Y);
                horizontalCheck = true;
            }

            // Removal comes at the end, so a bullet that has expired still moves and can hit on
            // its last update.
            if (_life >= 2500)
            {
                RhinoEntityManager.Instance.RemoveEntity(Handle);
            }
        }

    }
}
