using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using RhinoXNA.RhinoUtilities;
using RhinoXNA.RhinoGraphics.Rhino2D;

namespace RhinoXNA.RhinoGameObjects
{
    /// <summary>
    /// A RhinoLevel is the entry point for drawing a scene as well as executing the logic for that scene.
    /// There are numerous different types of levels - MainGameLevel, MenuLevel, SplashScreenLevel, etc.
    /// I would recommend mapping each different type of level in the game to a different handle in a hashtable
    /// i.e. { {"MAIN", MainGamLevel}, {"MENU", MenuLevel} }
    /// </summary>
    public abstract class RhinoLevel
    {
        protected InputBinding _inputBinding;

        /// <summary>
        /// Empty constructor for RhinoLevels
        /// </summary>
        public RhinoLevel()
        {
        }

        /// <summary>
        /// The gamelogic here should be updating every rhinobaseobject in the list, as well as contain the logic for the specific level
        /// input that you create.
        /// </summary>
        /// <param name="gameTime">The clock that should be used for all updating, using other clocks makes me cry</param>
        public void Update(GameTime gameTime)
        {
            // The count is read on every pass, so entities added during an update are updated in
            // the same frame; one removed during an update can make the next one be skipped.
            for (int i = 0; i < RhinoEntityManager.Instance.Entities.Count; i++)
            {
                RhinoEntityManager.Instance.Entities[i].Update(gameTime);
            }

            // The order is fixed: world entities, then the level's own logic, then the HUD, so the
            // HUD sees the state after the level has run.
            UpdateImpl(gameTime);

            for (int i = 0; i < RhinoHUDManager.Instance.Entities.Count; i++)
            {
                RhinoHUDManager.Instance.Entities[i].Update(gameTime);
            }
        }

        /// <summary>
        /// The method that should be used to draw the levels
        /// </summary>
        public void Render()
        {
            // A foreach loop is used, so nothing may add or remove entities during Render or it
            // throws InvalidOperationException.
            foreach (IRhinoGraphicsComponent entity in RhinoEntityManager.Instance.Entities)
            {
                entity.Render();
            }

            // Level drawing goes between the world and the HUD, so the HUD is always drawn on top.
            RenderImpl();

            foreach (IRhinoGraphicsComponent entity in RhinoHUDManager.Instance.Entities)
            {
                entity.Render();
            }
        }

        /// <summary>
        /// The implementation for RhinoLevels to render the HUD, as well as any of the entities on the screen.
        /// </summary>
        protected abstract void RenderImpl();

        /// <summary>
        /// The implementation for the RhinoLevel to update any sort of game logic in addition to or instead of the entity logic -
        /// or as well as the HUD logic.
        /// </summary>
        /// <param name="gameTime">The RhinoLevels clock</param>
        protected abstract void UpdateImpl(GameTime gameTime);
    }
}
