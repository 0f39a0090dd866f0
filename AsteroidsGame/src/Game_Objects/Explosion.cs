using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D;
using System.Collections.Generic;
using System.Linq;

namespace AsteroidsGame.Game_Objects {
    /// <summary>
    /// Description: This is an explosion sprite that shrinks until it disappears.
    /// </summary>
    public class Explosion : SpriteEntity
    {
        /// <summary>
        /// Description: Default Constructor.
        /// </summary>
        /// <param name="parameters">a list of string parameters</param>
        public Explosion(List<string> parameters) : base(parameters) { }

        /// <summary>
        /// Description: This method decreases the size of the object and
        /// removes it from the update cycle when the scale reaches zero.
        /// </summary>
        /// <param name="gameTime">a game time object</param>
        protected override void Animate(GameTime gameTime)
        {
            // Each update takes 0.01 off both axes, so a scale of 0.5 reaches zero after 50
            // updates.
            Scale = new Vector2((float)(Scale.X - 0.01), (float)(Scale.Y - 0.01));
            // Only X is tested, so the removal relies on both axes starting equal and shrinking by
            // the same step.
            if (Scale.X <= 0)
            {
                RhinoEntityManager.Instance.RemoveEntity(Handle);
            }
        }

    }
}
