using System.Collections.Generic;
using RhinoXNA.RhinoGraphics.Rhino2D;
using Microsoft.Xna.Framework;
using AsteroidsGame.Utilities;
using Microsoft.Xna.Framework.Input;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoUtilities;
using RhinoXNA.RhinoGraphics;
using RhinoXNA;
using AsteroidsGame.Base_Objects;

namespace AsteroidsGame.Game_Objects
{
    /// <summary>
    /// HUD text entity whose content is fixed when it is built; Update is left empty, so changing
    /// the text means removing and re-adding the entity.
    /// </summary>
    public class HUDText : FontEntity
    {
        /// <summary>
        /// Initializes a FontEntity.
        /// </summary>
        /// <param name="parameters">List of string containing [0] RhinoGraphicsManagerType as HUDText, [1] fontPath, [2] handle, [3] displayString, [4] leftPos, [5] topPos, [6] rotation, [7] xScale, [8] yScale, [9] layer, 
        /// [10] isVis, [11] Super.parameters...
        /// </param>
        public HUDText(List<string> parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// Updates the rendering property of the FontEntity. (Must be in inherited class.)
        /// </summary>
        /// <param name="gameTime">Current GameTime Parameter</param>
        public override void Update(GameTime gameTime)
        {
           
        }
    }
}
