/*
 * Drives the main menu with key presses through the fixture and reads its private focus index,
 * item list and item positions by reflection. Each test first resets to a fresh main menu, since
 * the whole collection shares one game.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using AsteroidsGame.Base_Objects;
using AsteroidsGame.Menus;
using RhinoXNA.RhinoGraphics.Rhino2D;
using Xunit;

namespace AsteroidsGame.Tests
{
    /// <summary>
    /// The main menu's jobs, driven with the keys a player presses.
    /// </summary>
    [Collection("Game")]
    public class MenuJobTests
    {
        private readonly GameFixture _fixture;

        public MenuJobTests(GameFixture fixture)
        {
            _fixture = fixture;
        }

        private static MainMenu TopMenu
        {
            // Menus opened later are appended, as the checks on Menus.Last show, so the first
            // entry stays the main menu.
            get { return Assert.IsType<MainMenu>(GameFixture.Menus[0]); }
        }

        private static IMenuItem Item(string handle)
        {
            return GameFixture.Items(TopMenu).Single(item => item.Sprite.Handle == handle);
        }

        [Fact]
        public void GameStartsOnTheMainMenuLoadedFromItsLoadFile()
        {
            _fixture.ToMainMenu();

            Assert.Equal(GameState.MainMenu, StateManager.Instance.Peek());
            MainMenu menu = Assert.IsType<MainMenu>(Assert.Single(GameFixture.Menus));
            // The background and the focus marker are items too, listed ahead of the four entries.
            Assert.Equal(new[] { "nebula", "MM-Focus", "MM-Start", "MM-Help", "MM-Credits", "MM-Exit" },
                GameFixture.Items(menu).Select(item => item.Sprite.Handle));
        }

        [Fact]
        public void SAndWMoveTheFocusWithinTheFourEntries()
        {
            _fixture.ToMainMenu();
            string[] entries = { "MM-Start", "MM-Help", "MM-Credits", "MM-Exit" };
            float top = Item("MM-Focus").Sprite.Position.Y;

            // The focus index counts from 1 and S stops at 4 rather than wrapping; each step moves
            // the marker 100 px down, so at index 3 it sits at top + 200, level with MM-Credits.
            foreach (int expected in new[] { 2, 3, 4, 4 })
            {
                _fixture.Press(Keys.S);
                Assert.Equal(expected, GameFixture.Field<int>(TopMenu, "_focusIndex"));
                Assert.Equal(top + 100 * (expected - 1), Item("MM-Focus").Sprite.Position.Y);
                Assert.Equal(Item(entries[expected - 1]).Sprite.Position.Y, Item("MM-Focus").Sprite.Position.Y);
            }
            // W likewise stops at 1.
            foreach (int expected in new[] { 3, 2, 1, 1 })
            {
                _fixture.Press(Keys.W);
                Assert.Equal(expected, GameFixture.Field<int>(TopMenu, "_focusIndex"));
            }
            Assert.Equal(top, Item("MM-Focus").Sprite.Position.Y);
        }

        /// <summary>
        /// Enter on the entry slides the items aside and opens the menu; Esc closes it and the
        /// items slide back.
        /// </summary>
        private void OpensBesideTheMainMenu<TMenu>(int entry, GameState state, float shift)
        {
            _fixture.ToMainMenu();
            // entry - 1 presses of S move the focus from 1 onto the entry.
            for (int i = 1; i < entry; i++)
                _fixture.Press(Keys.S);
            Dictionary<string, float> startX = GameFixture.Items(TopMenu).ToDictionary(item => item.Sprite.Handle, item => item.Sprite.Position.X);

            _fixture.Press(Keys.Enter);
            // 25 frames of 16 ms, by which the slide must have ended, as the exact positions below
            // require.
            _fixture.Game.Step(25);

            Assert.Equal(state, StateManager.Instance.Peek());
            Assert.IsType<TMenu>(GameFixture.Menus.Last());
            foreach (IMenuItem item in GameFixture.Items(TopMenu))
                Assert.Equal(startX[item.Sprite.Handle] + (item.Sprite.Handle == "nebula" ? 0 : shift), item.Sprite.Position.X);

            _fixture.Press(Keys.Escape);
            _fixture.Game.Step(25);

            Assert.Equal(GameState.MainMenu, StateManager.Instance.Peek());
            // Esc leaves the main menu alone again, and the items return exactly to where they
            // started.
            Assert.Single(GameFixture.Menus);
            foreach (IMenuItem item in GameFixture.Items(TopMenu))
                Assert.Equal(startX[item.Sprite.Handle], item.Sprite.Position.X);
        }

        [Fact]
        public void SecondEntryOpensHelpOnTheLeft()
        {
            OpensBesideTheMainMenu<HelpMenu>(2, GameState.HelpMenu, 420);
        }

        [Fact]
        public void ThirdEntryOpensCreditsOnTheRight()
        {
            OpensBesideTheMainMenu<CreditsMenu>(3, GameState.CreditsMenu, -420);
        }

        [Fact]
        public void FourthEntryEndsTheGame()
        {
            _fixture.ToMainMenu();
            for (int i = 1; i < 4; i++)
                _fixture.Press(Keys.S);

            _fixture.Press(Keys.Enter);

            // Exit only sets the flag here; it is cleared again because the same game runs on for
            // every later test in the collection.
            Assert.True(GameFixture.Field<bool>(_fixture.Game, "_shouldExit"));
            GameFixture.SetField(_fixture.Game, "_shouldExit", false);
        }
    }
}
