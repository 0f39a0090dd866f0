using System;
using System.Timers;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoUtilities;

namespace RhinoXNA
{
    /** RhinoXNAAdapter is an all knowing entity designed to help manage assets, objects, handles, game logic and anything
     * else you can think of. Though it does have a lot of functionality, it was designed to be extremely simple to use!
     * As only one exists, you can call RhinoXNAAdapter.Instance from anywhere, and have it help you. The adapter
     * is ready to work once you call the Setup method on it, and give it a ContentManager, GraphicsDeviceManager, SpriteBatch
     * and the screen size you want to use.
     * 
     * You can Manange Levels and Menus with the AddNewLevel/AddNewMenu/RemoveTopMenu/RemoveAllMenus/ResetLevel methods, and draw
     * those with the DrawLevel/DrawMenus methods
     * 
     * We did quite abit of work on this project to make it as easy to comprehend as possible while getting as much
     * functionality out of it as possible; we hope you love it as much as we do!
     */
    public sealed class RhinoXNAAdapter
    {
        private Rectangle _screenSafe;
        public Rectangle SCREEN_SAFE { get { return _screenSafe; } }

        /// <summary>
        /// Only built on first use of Instance; volatile keeps the double-checked lock from
        /// publishing a half-built adapter to another thread.
        /// </summary>
        private static volatile RhinoXNAAdapter _manager;
        private static readonly object syncRoot = new Object();

        private ContentManager _content;
        private SpriteBatch _sBatch;
        private RhinoLevel _level;
        private List<RhinoMenu> _menus;

        private Random _rand;

        public RhinoLevel Level
        {
            get { return _level; }
        }

        public ContentManager ContentManager
        {
            get { return _content; }
        }

        public SpriteBatch SpriteBatch
        {
            get { return _sBatch; }
        }

        public static RhinoXNAAdapter Instance
        {
            get 
            {
                if (_manager == null)
                {
                    lock (syncRoot)
                    {
                        // Checked a second time inside the lock because another thread may have
                        // created the adapter while this one waited.
                        if (_manager == null)
                            _manager = new RhinoXNAAdapter();
                    }
                }

                return _manager;
            }
        }

        /// <summary>
        /// Constructor for creating a RhinoXNAAdapter
        /// </summary>
        private RhinoXNAAdapter()
        {
            _menus = new List<RhinoMenu>();
            _rand = new Random();
        }

        /// <summary>
        /// This method needs to be called before using the Adapter, it sets up the RhinoXNALibrary to work with the default content.
        /// These three things, the content, graphics and sprite batch for drawing need to be the same things that are being used to draw
        /// the graphics component of the game.
        /// </summary>
        /// <param name="content">the default content manager of the xnagame used for GameGraphics</param>
        /// <param name="graphics">The GraphicsDeviceManager created in the xnagame object for GameGraphics</param>
        /// <param name="sBatch">The SpriteBatch Object created in the xnagame object for drawing GameGraphics</param>
        public void Setup(ContentManager content, GraphicsDeviceManager graphics, SpriteBatch sBatch, int screenWidth, int screenHeight)
        {
            // The back buffer size is applied before the title safe area is read, so SCREEN_SAFE
            // reflects the requested resolution rather than the previous one.
            graphics.PreferredBackBufferWidth = screenWidth;
            graphics.PreferredBackBufferHeight = screenHeight;
            graphics.ApplyChanges();
            // Every string-based position in RhinoLoader is measured against this rectangle, so
            // Setup must run before any content file is loaded.
            _screenSafe = graphics.GraphicsDevice.Viewport.TitleSafeArea;

            // Content and SpriteBatch stay null until Setup runs, and sprites and fonts read them
            // from here when they load and draw.
            _content = content;
            _sBatch = sBatch;
        }

        /// <summary>
        /// Adds a new level to the adapter
        /// </summary>
        /// <param name="level">the level to be run</param>
        public void AddNewLevel(RhinoLevel level)
        {
            // Replaces any current level; there is only ever one.
            _level = level;
        }

        /// <summary>
        /// Sets a menu as the current menu(s) being used
        /// </summary>
        /// <param name="menu">which menu you're using now</param>
        public void AddNewMenu(RhinoMenu menu)
        {
            // The menu list acts as a stack: the last one added is the top, and it is the last to
            // be drawn, so it lands over the others.
            _menus.Add(menu);
        }

        public void UpdateMenus(GameTime gameTime)
        {
            // An index loop is used so a menu's Update can push a new menu without invalidating a
            // foreach enumerator.
            for (int i = 0; i < _menus.Count; i++)
            {
                    _menus[i].Update(gameTime);
            }
        }

        /// <summary>
        /// Removes all the current menus (or menus)
        /// </summary>
        public void RemoveAllMenus()
        {
            _menus.Clear();
        }

        /// <summary>
        /// Makes the current level null basically; no level to draw or anything like that
        /// </summary>
        public void ResetLevel()
        {
            _level = null;
        }

        /// <summary>
        /// Removes the top of the stack, the current Menu
        /// </summary>
        public void RemoveTopMenu()
        {
            // Throws ArgumentOutOfRangeException when no menu is on the stack.
            _menus[_menus.Count - 1] = null;
            _menus.RemoveAt(_menus.Count - 1);
        }

        /// <summary>
        /// Draws the current Level, can throw an exception if there is not current level
        /// </summary>
        public void DrawLevel()
        {
            // A missing level is reported as an exception rather than skipped, so callers must
            // check Level or catch the exception.
            if (_level != null)
                _level.Render();
            else
                throw new NullReferenceException("RhinoXNA.RhinoXNAAdapter ERROR: Current Level is null; cannot draw");
        }
        
        public void DrawMenus()
        {
            // A foreach loop is used here, so a menu's Render must not add or remove menus.
            foreach (RhinoMenu menu in _menus)
            {
                menu.Render();
            }
        }

        /// <summary>
        /// Simple method for returning a random integer using the random in the adapter.
        /// </summary>
        /// <param name="min">lower bount on the random (inclusive)</param>
        /// <param name="max">upper bounds on the random (exclusive)</param>
        /// <returns></returns>
        public int RandomInt(int min, int max)
        {
            // Passing min equal to max returns min, and min greater than max throws, as
            // System.Random defines.
            return _rand.Next(min, max);
        }
    }
}
