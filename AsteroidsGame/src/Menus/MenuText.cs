using System.Collections.Generic;
using Microsoft.Xna.Framework;
using RhinoXNA.RhinoGraphics.Rhino2D;

namespace AsteroidsGame.Menus
{
    /// <summary>
    /// This class implements a MenuText object which is an IMenuItem 
    /// that takes the parameters list and builds a FontEntity. It is 
    /// then added to the menu items and ran through the menus update 
    /// and render processes.
    /// </summary>
    public class MenuText : IMenuItem
    {
        /// <summary>
        /// The same parameter list feeds both the base item and the FontEntity, so it must fit the
        /// format both expect.
        /// </summary>
        public MenuText(List<string> parameters)
            : base(parameters)
        {
            _font = new FontEntity(parameters);
        }

        protected override void Animate(GameTime gameTime)
        {
            //Nothing to animate in the menu text at this time.
        }
    }
}
