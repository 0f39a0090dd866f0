using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoUtilities;

namespace RhinoXNA
{
    /// <summary>
    /// A basic class for a projectile - it mainly being that it has a Movement Speed.
    /// </summary>
    public abstract class DrawableProjectile : SpriteEntity
    {
        private float _movementSpeed;
        public float MovementSpeed
        {
            get { return _movementSpeed; }
            set { _movementSpeed = value; }
        }

        /// <summary>
        /// Creates a new DrawableProjectile, same as a SpriteEntity with a MovementSpeed in it
        /// </summary>
        /// <param name="parameters">A list of parameters that are loaded from a text file, as chosen by the programmer</param>
        public DrawableProjectile(List<string> parameters)
            : base(parameters)
        {
            // Speed always starts at 0; a subclass must set it after construction.
            MovementSpeed = 0f;
        }

        public override void Update(GameTime gameTime)
        {
            Animate(gameTime);
        }
    }
}
