using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using AsteroidsGame.Base_Objects;
using AsteroidsGame.Game_Objects;
using AsteroidsGame.Levels;
using RhinoXNA;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using Xunit;

namespace AsteroidsGame.Tests
{
    /// <summary>
    /// Every test shares the one running game and its singletons, so they all run in this
    /// collection, one after another on one thread (xunit.runner.json), which is also the game's
    /// GL thread.
    /// </summary>
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    /// <summary>
    /// The real game with its protected Update and Draw reachable, so a test can step it with the
    /// game time that it chooses.
    /// </summary>
    public class SteppedGame : AsteroidsGame
    {
        private TimeSpan _total;

        public void Step(int frames = 1, int milliseconds = 16)
        {
            for (int i = 0; i < frames; i++)
            {
                _total += TimeSpan.FromMilliseconds(milliseconds);
                GameTime gameTime = new GameTime(_total, TimeSpan.FromMilliseconds(milliseconds));
                Update(gameTime);
                Draw(gameTime);
            }
        }
    }

    public class GameFixture : IDisposable
    {
        private readonly List<Keys> _keys;

        public SteppedGame Game { get; }

        public GameFixture()
        {
            // The loader finds the load files' classes in the entry assembly, which is the game
            // when it runs on its own.
            Assembly.SetEntryAssembly(typeof(AsteroidsGame).Assembly);
            Game = new SteppedGame();
            Game.RunOneFrame();
            _keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Holds exactly these keys down, as MonoGame's keyboard state reports them.
        /// </summary>
        public void Hold(params Keys[] keys)
        {
            _keys.Clear();
            _keys.AddRange(keys);
        }

        /// <summary>
        /// Presses the keys for one frame and releases them for the next.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            Hold(keys);
            Game.Step();
            Hold();
            Game.Step();
        }

        /// <summary>
        /// Back to a fresh main menu through the game's own reset.
        /// </summary>
        public void ToMainMenu()
        {
            Hold();
            StateManager.Instance.Push(GameState.Reset);
            Game.Step();
        }

        /// <summary>
        /// Enter on the main menu's first entry: the level is built and its first frame runs.
        /// </summary>
        public SpaceLevel StartGame()
        {
            ToMainMenu();
            Press(Keys.Enter);
            return Assert.IsType<SpaceLevel>(RhinoXNAAdapter.Instance.Level);
        }

        public static Ship Ship
        {
            get { return RhinoEntityManager.Instance.Entities.OfType<Ship>().Single(); }
        }

        /// <summary>
        /// Adds a rock to the factory the way a split does, with a handle of its own.
        /// </summary>
        public static Asteroid Rock(Vector2 position, Vector2 direction, int maxHealth = 4)
        {
            Asteroid rock = new Asteroid(new List<string> { "Asteroid", "Sprites\\asteroid",
                "rock" + Guid.NewGuid(), position.X.ToString(), position.Y.ToString(), "0", "0.5", "0.5",
                "0.5", "true", "0", "0", "WIDTH", "HEIGHT", maxHealth.ToString(), direction.X.ToString(),
                direction.Y.ToString(), "0" }, false);
            AsteroidFactory.Instance.Asteroids.Add(rock);
            return rock;
        }

        public static string HudText(string handle)
        {
            return Text((FontEntity)RhinoHUDManager.Instance.Entities.Single(entity => entity.Handle == handle));
        }

        public void Dispose()
        {
            Game.Dispose();
        }

        private static FieldInfo FindField(object owner, string name)
        {
            FieldInfo field = null;
            for (Type type = owner.GetType(); field == null; type = type.BaseType)
                field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
            return field;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)FindField(owner, name).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            FindField(owner, name).SetValue(owner, value);
        }

        public static List<RhinoMenu> Menus
        {
            get { return Field<List<RhinoMenu>>(RhinoXNAAdapter.Instance, "_menus"); }
        }

        public static List<IMenuItem> Items(RhinoMenu menu)
        {
            return Field<List<IMenuItem>>(menu, "_menuItems");
        }

        public static string Text(FontEntity font)
        {
            return Field<string>(font, "_text");
        }
    }
}
