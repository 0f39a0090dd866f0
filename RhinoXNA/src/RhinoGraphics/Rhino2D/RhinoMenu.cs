using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA.RhinoUtilities;


namespace RhinoXNA.RhinoGraphics.Rhino2D
{
    /// <summary>
    /// An abstract parent class for all Rhino Menus
    /// </summary>
    public abstract class RhinoMenu : IRhinoGraphicsComponent
    {
        /// <summary>
        /// The base class only creates the list; a subclass is responsible for filling, updating
        /// and drawing it.
        /// </summary>
        protected List<IMenuItem> _menuItems;
        protected InputBinding _inputBinding;

        /// <summary>
        /// Default constructor for any RhinoMenu
        /// </summary>
        public RhinoMenu()
        {
            _menuItems = new List<IMenuItem>();
        }
        /// <summary>
        /// Similar to the update method for RhinoLevels, except that the method is mostly just a gateway
        /// to get to the Input and whatnot in the individual menus, though most menus just have an Update
        /// method that looks like: 
        /// public override void Update(GameTime gameTime)
        /// {
        ///    _inputBinding.Update();
        ///    foreach (IRhinoGraphicsComponent sprite in _sprites)
        ///    {
        ///        sprite.Update(gameTime);
        ///    }
        /// }
        /// </summary>
        /// <param name="gameTime"></param>
        public abstract void Update(GameTime gameTime);

        /// <summary>
        /// Render each sprite
        /// </summary>
        public abstract void Render();

        public String Handle
        {
            get;
            set;
        }
    }
}
