/*
 * Checks the library rules the game's behaviour rests on: RhinoLoader's parsing of positions,
 * sizes and load files against a properties file that maps type keys to class names,
 * InputBinding's edge detection, removal by handle in both entity managers, the adapter's menu
 * stack, and ScreenAreaUtility's wrapping. xUnit builds the class anew for each test, so the
 * constructor resets the shared game and rewrites the properties file, and every test starts with
 * no level, one menu and empty managers. Load files are written to disk and named to the loader by
 * their backslash path under the content folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AsteroidsGame.Base_Objects;
using AsteroidsGame.Menus;
using AsteroidsGame.Utilities;
using RhinoXNA;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using RhinoXNA.RhinoUtilities;
using Xunit;

namespace AsteroidsGame.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: positions, load files, input, managers and wrapping.
    /// </summary>
    [Collection("Game")]
    public class LibraryRuleTests
    {
        private const string Properties = "TestFiles\\Test.properties";

        private readonly GameFixture _fixture;

        public LibraryRuleTests(GameFixture fixture)
        {
            _fixture = fixture;
            // The reset gives the empty managers, the lone main menu and the null level that the
            // removal, menu and DrawLevel tests count on.
            _fixture.ToMainMenu();
            // A line opening with an apostrophe is a comment. Ghost names a class the game lacks
            // and no key Nope exists, so the load file tests can tell a missing class from a
            // missing key.
            LoadFile("Test.properties", "' Test keys\nSprite=AsteroidsGame.Base_Objects.StaticSprite\n"
                + "Text=AsteroidsGame.Menus.MenuText\nGhost=AsteroidsGame.NoSuchClass\n");
        }

        /// <summary>
        /// Writes a file where the loader reads content, and gives the name the loader takes.
        /// </summary>
        private static string LoadFile(string name, string text)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Content", "TestFiles");
            // CreateDirectory does nothing when the folder exists, and WriteAllText replaces any
            // earlier file, so each run reads exactly the text given.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), text);
            return "TestFiles\\" + name;
        }

        /// <summary>
        /// An entity that draws nothing and needs no content, so the managers can be filled with
        /// any handles.
        /// </summary>
        private class Marker : IRhinoGraphicsComponent
        {
            public string Handle { get; set; }

            public void Update(GameTime gameTime)
            {
            }

            public void Render()
            {
            }
        }

        [Fact]
        public void GetPositionReadsTheCentreEdgeOffsetsTheBackgroundTopAndPlainNumbers()
        {
            Texture2D ship = RhinoXNAAdapter.Instance.ContentManager.Load<Texture2D>("Sprites\\ship");
            Rectangle safe = RhinoXNAAdapter.Instance.SCREEN_SAFE;

            // CENTER and Center read alike, as does center below, so the keywords ignore case.
            Assert.Equal(new Vector2(safe.Center.X, safe.Center.Y), RhinoLoader.GetPosition(ship, "CENTER", "Center"));
            // Offsets are counted inward from the named edge inside SCREEN_SAFE: C10 is 10 right
            // of the centre, C-20 is 20 above it, R50 is 50 in from the right and B60 is 60 up
            // from the bottom.
            Assert.Equal(new Vector2(safe.Center.X + 10, safe.Center.Y - 20), RhinoLoader.GetPosition(ship, "C10", "C-20"));
            Assert.Equal(new Vector2(safe.Left + 30, safe.Top + 40), RhinoLoader.GetPosition(ship, "L30", "T40"));
            Assert.Equal(new Vector2(safe.Right - 50, safe.Bottom - 60), RhinoLoader.GetPosition(ship, "R50", "B60"));
            // A plain number stays absolute, even 12.5; TBG10 gives half the texture's height, by
            // integer division, plus 10, counted from 0 rather than from the safe area.
            Assert.Equal(new Vector2(12.5f, ship.Height / 2 + 10), RhinoLoader.GetPosition(ship, "12.5", "TBG10"));
            Assert.Equal(new Vector2(7, 8), RhinoLoader.GetPosition(ship, "7", "8"));

            // Text has no texture: the same rules without "TBG".
            Assert.Equal(new Vector2(safe.Center.X, safe.Top + 40), RhinoLoader.GetPosition("center", "T40"));
            Assert.Equal(new Vector2(safe.Right - 50, safe.Bottom - 60), RhinoLoader.GetPosition("R50", "B60"));
            Assert.Equal(new Vector2(7, safe.Center.Y - 20), RhinoLoader.GetPosition("7", "C-20"));
        }

        [Fact]
        public void GetSourceRectSizeTakesTheTextureSizeForWidthAndHeight()
        {
            Texture2D ship = RhinoXNAAdapter.Instance.ContentManager.Load<Texture2D>("Sprites\\ship");

            // WIDTH and height both take the texture's size in any case, while numbers are used as
            // given.
            Assert.Equal(new Vector2(ship.Width, ship.Height), RhinoLoader.GetSourceRectSize(ship, "WIDTH", "height"));
            Assert.Equal(new Vector2(5, 6), RhinoLoader.GetSourceRectSize(ship, "5", "6"));

            // A sprite's size is its source rectangle's, scaled.
            StaticSprite frame = new StaticSprite(new List<string> { "Sprite", "Sprites\\ship", "frame", "100", "200", "0",
                "2", "2", "0", "true", "0", "0", "10", "20" });
            // The 10 by 20 source rectangle in the last two fields, times the two 2s, gives 20 by
            // 40; the position 100, 200 plays no part.
            Assert.Equal(new Vector2(20, 40), frame.Dimensions);
        }

        [Fact]
        public void HiddenTextDrawsNothing()
        {
            // The last field, true in the other lists, is false here; the device's sprite count
            // must not move when Render runs.
            FontEntity text = new FontEntity(new List<string> { "Text", "Fonts\\MenuFont", "hidden", "hidden", "0", "0", "0",
                "1", "1", "0", "false" });
            long before = _fixture.Game.GraphicsDevice.Metrics.SpriteCount;

            text.Render();

            Assert.Equal(before, _fixture.Game.GraphicsDevice.Metrics.SpriteCount);
        }

        [Fact]
        public void LoadFilesSkipCommentsBlankLinesAndClassesThatDoNotExist()
        {
            // Of the five lines only the fourth is read: the first opens with an apostrophe, the
            // next two are empty or blank, and Ghost's class is not found, which drops its line
            // without an error.
            string file = LoadFile("Skips.lfi", "' Sprite,Sprites\\ship,comment,0,0,0,1,1,0,true,0,0,WIDTH,HEIGHT\n\n   \n"
                + "Sprite,Sprites\\ship,kept,0,0,0,1,1,0,true,0,0,WIDTH,HEIGHT\nGhost,Sprites\\ship,ghost\n");

            IRhinoGraphicsComponent graphic = Assert.Single(RhinoLoader.GetGraphics(Properties, file));

            Assert.IsType<StaticSprite>(graphic);
            Assert.Equal("kept", graphic.Handle);
        }

        [Fact]
        public void QuotedFieldsKeepTheirSpacesAndOthersLoseThem()
        {
            // The quoted value keeps its inner space, while the second line's unquoted fields lose
            // every space, so " plain" becomes plain and " two words" becomes twowords.
            string file = LoadFile("Quotes.lfi", "Text,Fonts\\MenuFont,quoted,\"two words\",0,0,0,1,1,0,true\n"
                + "Text, Fonts\\MenuFont, plain, two words, 0, 0, 0, 1, 1, 0, true\n");

            List<IMenuItem> items = RhinoLoader.GetMenuItems(Properties, file);

            Assert.Equal(new[] { "two words", "twowords" }, items.Select(item => GameFixture.Text(item.Font)));
            Assert.Equal("plain", items[1].Font.Handle);
        }

        [Fact]
        public void ATypeKeyMissingFromThePropertiesFailsTheLoad()
        {
            string file = LoadFile("Missing.lfi", "Nope,Sprites\\ship,missing,0,0,0,1,1,0,true,0,0,WIDTH,HEIGHT\n");

            // Unlike Ghost, a key absent from the properties is an error; Assert.Throws wants the
            // exact type Exception, not a subclass.
            Exception error = Assert.Throws<Exception>(() => RhinoLoader.GetGraphics(Properties, file));
            Assert.Contains("Error Parsing Load File", error.Message);
        }

        [Fact]
        public void InputBindingReportsAKeyOnlyOnTheFrameItGoesDownOrComesUp()
        {
            InputBinding binding = new InputBinding(Keyboard.GetState(), Mouse.GetState());

            _fixture.Hold(Keys.A);
            // Down is judged against the state the binding last stored: A is down now and was up
            // then.
            Assert.True(binding.CheckKeyDown(Keyboard.GetState(), Keys.A));
            Assert.False(binding.CheckKeyUp(Keyboard.GetState(), Keys.A));
            // Update stores the keyboard's present state, with A down, so the same press is not
            // reported twice; the release below works the same way.
            binding.Update();
            Assert.False(binding.CheckKeyDown(Keyboard.GetState(), Keys.A));

            _fixture.Hold();
            Assert.True(binding.CheckKeyUp(Keyboard.GetState(), Keys.A));
            Assert.False(binding.CheckKeyDown(Keyboard.GetState(), Keys.A));
            binding.Update();
            Assert.False(binding.CheckKeyUp(Keyboard.GetState(), Keys.A));
        }

        [Fact]
        public void RemoveEntityRemovesEveryEntityWithThatHandle()
        {
            foreach (string handle in new[] { "twin", "other", "twin" })
            {
                // Each handle goes into both managers, twin twice, so removal must clear both
                // copies from each.
                RhinoEntityManager.Instance.AddEntity(new Marker { Handle = handle });
                RhinoHUDManager.Instance.AddEntity(new Marker { Handle = handle });
            }

            RhinoEntityManager.Instance.RemoveEntity("twin");
            RhinoHUDManager.Instance.RemoveEntity("twin");

            Assert.Equal("other", Assert.Single(RhinoEntityManager.Instance.Entities).Handle);
            Assert.Equal("other", Assert.Single(RhinoHUDManager.Instance.Entities).Handle);
        }

        [Fact]
        public void DrawLevelThrowsWithoutALevel()
        {
            Assert.Null(RhinoXNAAdapter.Instance.Level);
            // With no level loaded, DrawLevel ends in a NullReferenceException rather than doing
            // nothing.
            Assert.Throws<NullReferenceException>(() => RhinoXNAAdapter.Instance.DrawLevel());
        }

        [Fact]
        public void RemoveTopMenuRemovesTheLastMenuAdded()
        {
            RhinoMenu mainMenu = Assert.Single(GameFixture.Menus);
            RhinoXNAAdapter.Instance.AddNewMenu(new PauseMenu());

            RhinoXNAAdapter.Instance.RemoveTopMenu();

            // Same, not Equal: the menu left behind is the very main menu instance that was there
            // before.
            Assert.Same(mainMenu, Assert.Single(GameFixture.Menus));
        }

        [Fact]
        public void WrapScreenBringsAnObjectFullyPastAnEdgeInAtTheOppositeOne()
        {
            // A 40 by 40 object wraps only once its position is more than half its size, 20, past
            // an edge, so the position acts as its centre.
            Vector2 size = new Vector2(40, 40);
            Vector2 partlyOut = new Vector2(640, -19);
            Vector2 aboveTop = new Vector2(640, -21);
            Vector2 leftOfLeft = new Vector2(-21, 300);
            Vector2 pastCorner = new Vector2(1301, 741);

            ScreenAreaUtility.WrapScreen(ref partlyOut, size);
            ScreenAreaUtility.WrapScreen(ref aboveTop, size);
            ScreenAreaUtility.WrapScreen(ref leftOfLeft, size);
            ScreenAreaUtility.WrapScreen(ref pastCorner, size);

            // -19 is within 20 of the top and stays; -21 at the top goes to 720 + 20, -21 at the
            // left goes to 1280 + 20, and a point past both the right and bottom edges comes back
            // at -20, -20.
            Assert.Equal(new Vector2(640, -19), partlyOut);
            Assert.Equal(new Vector2(640, 740), aboveTop);
            Assert.Equal(new Vector2(1300, 300), leftOfLeft);
            Assert.Equal(new Vector2(-20, -20), pastCorner);
        }
    }
}
