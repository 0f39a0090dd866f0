using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA.RhinoUtilities;
using RhinoXNA.RhinoGameObjects;

namespace RhinoXNA.RhinoGraphics.Rhino2D
{
    /// <summary>
    /// This is an entity that can be set as a player controlled character, an enemy character, a background object
    /// or menu object - it can be drawn and a rectangle (bounding box) can be created around it
    /// </summary>
    public abstract class SpriteEntity : IRhinoDrawable
    {
        private Rectangle _sourceRectangle;
        public Rectangle SourceRect
        {
            get { return _sourceRectangle; }
            set { _sourceRectangle = value; }
        }
        /// <summary>
        /// The box spans 90% of the drawn size and is centred on Position. For example, a sprite
        /// 100 wide at x 200 gives a box from 155 to 245.
        /// </summary>
        public Rectangle BasicBoundingBox
        {
            get
            {
                return new Rectangle(
                    (int)(Position.X - Width * .9 / 2),
                    (int)(Position.Y - Height * .9 / 2),
                    (int)(Width * .9),
                    (int)(Height * .9));
            }
        }
        public Vector2 Dimensions
        {
            get
            {
                return new Vector2(Width, Height);
            }
        }
        public int Height
        {
            // Width and Height are the drawn SourceRect scaled, so a sprite sheet gives one frame's
            // size.
            get { return (int)(SourceRect.Height * Scale.Y); }
        }
        public int Width
        {
            get { return (int)(SourceRect.Width * Scale.X); }
        }
        Texture2D _tex;
        public Texture2D Texture
        {
            get { return _tex; }
        }

        /// <summary>
        /// Creates a new default entity (Sprite)
        /// </summary>
        /// <param name="parameters">A list of parameters that are loaded from a text file, as chosen by the programmer</param>
        public SpriteEntity(List<String> parameters)
        {
            // Content-file fields: 0 type key, 1 asset, 2 handle, 3-4 position, 5 rotation in
            // degrees, 6-7 scale, 8 layer, 9 visible, 10-11 source x and y, 12-13 source width and
            // height.
            Boolean isVis = false;
            // Any value other than "true", ignoring case, leaves the sprite hidden.
            if (parameters[9].ToLower() == "true")
                isVis = true;

            // The texture must be loaded first because both the TBG position and a "width" or
            // "height" source size read from it.
            _tex = RhinoXNAAdapter.Instance.ContentManager.Load<Texture2D>(parameters[1]);
            Position = RhinoLoader.GetPosition(_tex, parameters[3], parameters[4]);
            // The rotation field must be an integer number of degrees; "12.5" makes
            // Convert.ToInt32 throw.
            Rotation = MathHelper.ToRadians(Convert.ToInt32(parameters[5]));
            Scale = new Vector2(float.Parse(parameters[6]),float.Parse(parameters[7]));
            Layer = float.Parse(parameters[8]);
            SourceRect = new Rectangle(Convert.ToInt32(parameters[10]), Convert.ToInt32(parameters[11]),
                Convert.ToInt32(RhinoLoader.GetSourceRectSize(_tex, parameters[12], parameters[13]).X),
                Convert.ToInt32(RhinoLoader.GetSourceRectSize(_tex, parameters[12], parameters[13]).Y));
            isVisible = isVis;
            Handle = parameters[2];
        }

        /// <summary>
        /// The default constructor for making an entity by hand, or specifically hard-coded
        /// </summary>
        /// <param name="texture">the texture of the entity</param>
        /// <param name="pos">the position of the entity</param>
        /// <param name="rot">the rotation offset of the entity</param>
        /// <param name="scale">the value to scale the entity by</param>
        /// <param name="isVisible">if the entity is visible or not</param>
        /// <param name="layer">the drawing layer of the entity to deal with levels</param>
        public SpriteEntity(Texture2D texture, String handle, Rectangle src, Vector2 pos, float rot, Vector2 scale, Boolean isVisible, float layer)
        {
            _tex = texture;
            Position = pos;
            Rotation = rot;
            Scale = scale;
            Layer = layer;
            SourceRect = src;
            this.isVisible = isVisible;
            Handle = handle;
        }

        public override void Update(GameTime gameTime)
        {
            Animate(gameTime);
        }
        
        /// <summary>
        /// The method to updatet he animation of the sprite, not used for static sprites
        /// </summary>
        protected abstract void Animate(GameTime gameTime);

        /// <summary>
        /// Self explanatory;
        /// </summary>
        public override void Render()
        {
            if (isVisible)
            {
                SpriteBatch _sBatch = RhinoXNAAdapter.Instance.SpriteBatch;

                // Each sprite opens its own Begin and End batch with the default sort, so draw
                // order follows call order and Layer does not change it.
                _sBatch.Begin();
                // The origin is the middle of SourceRect, so Position is the sprite's centre and
                // rotation turns about it.
                _sBatch.Draw(_tex, Position, SourceRect, Color.White, Rotation, new Vector2(SourceRect.Width / 2, SourceRect.Height / 2), Scale, SpriteEffects.None, Layer);
                _sBatch.End();
            }
        }
    }
}
