using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA;
using RhinoXNA.RhinoUtilities;

namespace RhinoXNA.RhinoGraphics.Rhino2D
{
    /// <summary>
    /// A Font Entity is a way to draw text to the screen with a SpriteFont. The SpriteFont must be created in the content pipeline or else there
    /// will be quite a few issues
    /// </summary>
    public class FontEntity : IRhinoDrawable
    {
        protected SpriteFont _font;
        protected String _text;

        /// <summary>
        /// Fields: 1 font asset, 2 handle, 3 text, 4-5 position, 6 rotation in degrees, 7-8 scale,
        /// 9 layer, 10 visible.
        /// </summary>
        public FontEntity(List<String> parameters)
        {
            _font = RhinoXNAAdapter.Instance.ContentManager.Load<SpriteFont>(parameters[1]);
            // Text is field 3 and is shifted by one compared with SpriteEntity's fields, so the
            // same content row does not fit both.
            _text = parameters[3];
            Boolean isVis = false;
            if (parameters[10].ToLower() == "true")
                isVis = true;

            Position = RhinoLoader.GetPosition(parameters[4], parameters[5]);
            Rotation = MathHelper.ToRadians(Convert.ToInt32(parameters[6]));
            Scale = new Vector2(float.Parse(parameters[7]), float.Parse(parameters[8]));
            Layer = float.Parse(parameters[9]);
            isVisible = isVis;
            Handle = parameters[2];
        }
        public override void Update(GameTime gameTime)
        {
            
        }

        public override void Render()
        {
            // Hidden text is not drawn.
            if (!isVisible)
                return;
            SpriteBatch _sBatch = RhinoXNAAdapter.Instance.SpriteBatch;

            _sBatch.Begin();
            // An origin of half the measured text centres the string on Position; for example a
            // 120 by 30 string gets an origin of (60, 15).
            Vector2 offset = _font.MeasureString(_text) / 2;
            _sBatch.DrawString(_font, _text, Position, Color.White, Rotation, offset, Scale, SpriteEffects.None, Layer);
            _sBatch.End();
        }
    }
}
