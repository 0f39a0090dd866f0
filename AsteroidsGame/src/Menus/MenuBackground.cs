using AsteroidsGame.Base_Objects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RhinoXNA.RhinoGraphics.Rhino2D;
using System.Collections.Generic;
using RhinoXNA;

namespace AsteroidsGame.Menus {
    /// <summary>
    /// Description: This class is a static sprite specifically for the menu system so that it is not rendered after a 
    /// new menu is added - or its set to default layerDepth.
    /// </summary>
    public class MenuBackground : IMenuItem
    {
        public MenuBackground(List<string> parameters)
            : base(parameters)
        {
            // Drawn as a static sprite with no animation, so it keeps the layer depth given in its
            // parameters.
            _sprite = new Base_Objects.StaticSprite(parameters);
        }
        
        /// <summary>
        /// Intentionally left blank.
        /// </summary>
        protected override void Animate(GameTime gameTime) { }
    }
}
