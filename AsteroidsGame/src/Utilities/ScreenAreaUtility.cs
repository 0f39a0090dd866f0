/*
 * Moves an object that has fully left the safe screen area to just beyond the opposite edge, so it
 * slides back into view from there.
 */
using Microsoft.Xna.Framework;
using AsteroidsGame.Game_Objects;
using RhinoXNA;

namespace AsteroidsGame.Utilities
{
    public static class ScreenAreaUtility
    {
        /// <summary>
        /// Wraps the screen
        /// </summary>
        public static void WrapScreen(ref Vector2 position, Vector2 dimensions)
        {
            bool widthWrapped = false;
            bool heightWrapped = false;
            // Position is the object's centre, so half of dimensions is added or subtracted. An
            // object counts as off-screen only when its whole height is past the edge.
            if (position.Y + dimensions.Y / 2 < RhinoXNAAdapter.Instance.SCREEN_SAFE.Top && !heightWrapped)
            {
                // Example: with Top 0, Bottom 720 and height 40, a centre at y -25 gives -5 < 0,
                // so it moves to 740, just below the bottom edge.
                position = new Vector2(
                    position.X,
                    RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom + dimensions.Y / 2);
                heightWrapped = true;
            }
            else if (position.Y - dimensions.Y / 2 > RhinoXNAAdapter.Instance.SCREEN_SAFE.Bottom && !heightWrapped)
            {
                position = new Vector2(
                    position.X,
                    RhinoXNAAdapter.Instance.SCREEN_SAFE.Top - dimensions.Y / 2);
                heightWrapped = true;
            }
            // The horizontal test runs separately from the vertical one, so an object leaving
            // through a corner is moved on both axes in one call.
            if (position.X - dimensions.X / 2 > RhinoXNAAdapter.Instance.SCREEN_SAFE.Right && !widthWrapped)
            {
                position = new Vector2(
                    RhinoXNAAdapter.Instance.SCREEN_SAFE.Left - dimensions.X / 2,
                    position.Y);
                widthWrapped = true;
            }
            else if (position.X + dimensions.X / 2 < RhinoXNAAdapter.Instance.SCREEN_SAFE.Left && !widthWrapped)
            {
                position = new Vector2(
                    RhinoXNAAdapter.Instance.SCREEN_SAFE.Right + dimensions.X / 2,
                    position.Y);
                widthWrapped = true;
            }
        }
    }
}
