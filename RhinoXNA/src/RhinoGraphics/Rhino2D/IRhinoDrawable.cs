using Microsoft.Xna.Framework;
using System;

namespace RhinoXNA.RhinoGraphics.Rhino2D
{
    /// <summary>
    /// An interface meant to act as a blue print when creating 2d sprites
    /// </summary>
    public abstract class IRhinoDrawable : IRhinoGraphicsComponent
    {
        /// <summary>
        /// Shared transform and draw settings for every sprite and text object.
        /// </summary>
        private Vector2 _pos;
        private float _rot;
        private Vector2 _scl;
        private bool _visible;
        private float _layer;
        private String _handle;

        /// <summary>
        /// A method meant to update each drawable object in the game. The intent is to get user input and change
        /// the game accordingly in this update method.
        /// </summary>
        public abstract void Update(GameTime gameTime);

        /// <summary>
        /// A method meant to draw each drawable object, or sprite, in the game. This is generally called right
        /// after the Update method at the end of every frame.
        /// </summary>
        public abstract void Render();

        /// <summary>
        /// The entities position in the world
        /// </summary>
        public Vector2 Position
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// The entities rotation about its center
        /// </summary>
        public float Rotation
        {
            get { return _rot; }
            set { _rot = value; }
        }

        /// <summary>
        /// The scale of the object proportional to the original image - 100% is a scale of 1
        /// </summary>
        public Vector2 Scale
        {
            // Scale starts as Vector2.Zero unless it is set, which makes the object draw at size
            // zero.
            get { return _scl; }
            set { _scl = value; }
        }

        /// <summary>
        /// Whether the object is visible or not in the scene
        /// </summary>
        public bool isVisible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// A floating-point number that will check the draw order of different sprites 
        /// </summary>
        public float Layer
        {
            // Layer is passed to SpriteBatch.Draw as layerDepth, and XNA expects a value from 0 to
            // 1.
            get { return _layer; }
            set { _layer = value; }
        }

        /// <summary>
        /// A string handle that should be unique for every entity in the world
        /// </summary>
        public String Handle
        {
            // RhinoEntityManager and RhinoHUDManager remove objects by this value, so a shared
            // handle removes every object that has it.
            get { return _handle; }
            set { _handle = value; }
        }
    }
}
