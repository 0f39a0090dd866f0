using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA.RhinoUtilities;

namespace RhinoXNA.RhinoGraphics.Rhino2D
{
    /// <summary>
    /// A simple blueprint for how an Button entity in a Rhino2D Menu should look
    /// </summary>
    public abstract class IMenuItem : IRhinoDrawable
    {
        protected SpriteEntity _sprite;
        public SpriteEntity Sprite
        {
            get{ return _sprite; }
        }

        protected FontEntity _font;
        public FontEntity Font
        {
            get { return _font; }
        }

        
        /// <summary>
        /// Creates a new generic MenuItem
        /// </summary>
        /// <param name="parameters">A list of parameters that are loaded from a text file, as chosen by the programmer</param>
        public IMenuItem(List<string> parameters)
        {

        }

        /// <summary>
        /// The item's own animation runs before its child sprite and text are updated.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            Animate(gameTime);

            if (_sprite != null)
                _sprite.Update(gameTime);
            if (_font != null)
                _font.Update(gameTime);
        }
        
        /// <summary>
        /// The method to be used to animate the button - used for moving the button and things,
        /// not really necessary, but an option.
        /// </summary>
        protected abstract void Animate(GameTime gameTime);

        public override void Render()
        {
            if (_sprite != null)
                _sprite.Render();
            if (_font != null)
                _font.Render();
        }
    }
}
