using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RhinoXNA.RhinoGraphics.Rhino2D;

namespace AsteroidsGame.Base_Objects
{
    /// <summary>
    /// This class implements a static sprite.
    /// </summary>
    public class StaticSprite : SpriteEntity
    {
        public StaticSprite(List<string> parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// Left empty on purpose, so the sprite keeps the same frame every update.
        /// </summary>
        protected override void Animate(GameTime gameTime)
        {
            //Static sprite does not animate.
        }
    }
}
