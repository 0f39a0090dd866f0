using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RhinoXNA
{
    /// <summary>
    /// An interface for all graphics components for a game engine - anything with a handle that can be
    /// updated and rendered.
    /// </summary>
    public interface IRhinoGraphicsComponent
    {
        /// <summary>
        /// The handle is the key that the managers use to remove objects.
        /// </summary>
        String Handle
        {
            get; set;
        }

        void Update(GameTime gameTime);

        void Render();
    }
}
