using AsteroidsGame.Base_Objects;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RhinoXNA.RhinoGraphics.Rhino2D;
using System.Collections.Generic;

namespace AsteroidsGame.Menus {
    /// <summary>
    /// Description: This is a menu item shown on the main menu, drawn as a static sprite.
    /// </summary>
    public class MainMenuItem : IMenuItem
    {
        /// <summary>
        /// Description: Default Constructor.
        /// </summary>
        public MainMenuItem(List<string> parameters)
            : base(parameters)
        {
            // The sprite is built from the same parameter list, so both this item and its sprite
            // read the same positional values.
            _sprite = new Base_Objects.StaticSprite(parameters);
            // The third parameter becomes the handle, the same slot the asteroid parameter lists
            // fill with a name.
            Handle = parameters[2];
        }

        /// <summary>
        /// Intentionally left blank.
        /// </summary>
        protected override void Animate(GameTime gameTime) { }

    }
}
