/*
 * Starts a new game from the main menu and checks the level frame by frame: building, the ship's
 * thrust, turning, wrapping and start blink, firing, rock damage and splitting, crashes, waves,
 * pausing and game over. Time passes only through Step's frame count and milliseconds, so delays
 * such as the 2 s immunity and the first wave are reached by adding steps. Rocks come in through
 * GameFixture.Rock, and the factory is cleared when a test needs a known set.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using AsteroidsGame.Base_Objects;
using AsteroidsGame.Game_Objects;
using AsteroidsGame.Menus;
using RhinoXNA;
using RhinoXNA.RhinoGameObjects;
using RhinoXNA.RhinoGraphics.Rhino2D;
using RhinoXNA.RhinoGraphics.Rhino2D.RhinoHUD;
using Xunit;

namespace AsteroidsGame.Tests
{
    /// <summary>
    /// The level's jobs, from a new game started on the main menu.
    /// </summary>
    [Collection("Game")]
    public class PlayJobTests
    {
        private readonly GameFixture _fixture;

        public PlayJobTests(GameFixture fixture)
        {
            _fixture = fixture;
        }

        private static IRhinoGraphicsComponent Entity(string handle)
        {
            // SingleOrDefault gives null for a missing handle, which lets a test see an entity go.
            return RhinoEntityManager.Instance.Entities.SingleOrDefault(entity => entity.Handle == handle);
        }

        private static Bullet[] Bullets
        {
            get { return RhinoEntityManager.Instance.Entities.OfType<Bullet>().ToArray(); }
        }

        /// <summary>
        /// Puts a still rock on the ship and steps one frame, so a ship that can be hit crashes.
        /// </summary>
        private Asteroid RamShip()
        {
            Asteroid rock = GameFixture.Rock(GameFixture.Ship.Position, Vector2.Zero);
            _fixture.Game.Step();
            return rock;
        }

        [Fact]
        public void NewGameBuildsTheLevelAndTheFirstWaveComesAfterItsText()
        {
            _fixture.StartGame();

            Assert.Empty(GameFixture.Menus);
            Assert.Equal(GameState.InGame, StateManager.Instance.Peek());
            Assert.IsType<StaticSprite>(Entity("space"));
            Assert.NotNull(GameFixture.Ship);
            Assert.Equal("Lives:", GameFixture.HudText("HUD-Lives"));
            Assert.Equal("3", GameFixture.HudText("LivesCount"));
            Assert.Equal("Wave: 1", GameFixture.Text((FontEntity)Entity("WaveText")));

            // Two seconds in, the wave text is still shown and no rock has come; the next 500 ms
            // removes the text and brings wave 1's single rock.
            _fixture.Game.Step(4, 500);
            Assert.NotNull(Entity("WaveText"));
            Assert.Empty(AsteroidFactory.Instance.Asteroids);

            _fixture.Game.Step(1, 500);
            Assert.Null(Entity("WaveText"));
            Assert.Single(AsteroidFactory.Instance.Asteroids);
        }

        [Fact]
        public void ShipThrustsTurnsWrapsAndEndsItsStartBlinkVisible()
        {
            _fixture.StartGame();
            Ship ship = GameFixture.Ship;
            Vector2 start = ship.Position;

            _fixture.Hold(Keys.W);
            _fixture.Game.Step();
            // At the default 16 ms step, W moves the ship 5 px up from its start heading and S
            // moves it 5 px back, per frame.
            Assert.Equal(start + new Vector2(0, -5), ship.Position);
            _fixture.Hold(Keys.S);
            _fixture.Game.Step();
            Assert.Equal(start, ship.Position);

            _fixture.Hold(Keys.A);
            _fixture.Game.Step();
            // Each frame turns 5 degrees, so one A frame gives -5 and two D frames take it on to
            // +5; the check allows four decimal places.
            Assert.Equal(MathHelper.ToRadians(-5), ship.Rotation, 4);
            _fixture.Hold(Keys.D);
            _fixture.Game.Step(2);
            Assert.Equal(MathHelper.ToRadians(5), ship.Rotation, 4);

            _fixture.Hold();
            // One pixel past half its height above the top, so the ship wraps to 720 plus that
            // half.
            ship.Position = new Vector2(300, -ship.Height / 2 - 1);
            _fixture.Game.Step();
            Assert.Equal(new Vector2(300, 720 + ship.Height / 2), ship.Position);

            // The ship blinks every 200 ms until it has been in play for 2 s.
            _fixture.Game.Step(2, 100);
            Assert.False(ship.isVisible);
            _fixture.Game.Step(18, 100);
            Assert.True(ship.isVisible);
            // Still visible after the 2 s, so the blink ends with the ship shown rather than
            // wherever it stopped.
            _fixture.Game.Step(3, 100);
            Assert.True(ship.isVisible);

            // A quarter turn right from the start heading: W then thrusts to the right.
            _fixture.Hold(Keys.D);
            // 17 frames of 5 degrees take the rotation from 5 to 90 degrees.
            _fixture.Game.Step(17);
            Vector2 turned = ship.Position;
            _fixture.Hold(Keys.W);
            _fixture.Game.Step();
            // Thrust follows the rotation, and the trigonometry leaves small float errors, hence
            // the 0.01 tolerance.
            Assert.True(Vector2.Distance(turned + new Vector2(5, 0), ship.Position) < 0.01f);
        }

        [Fact]
        public void SpaceFiresOneBulletAPressThatMovesWrapsAndExpires()
        {
            _fixture.StartGame();

            _fixture.Hold(Keys.Space);
            // Three frames with Space held give one bullet, so firing needs a new press, not a
            // held key; the bullet starts at the ship's X.
            _fixture.Game.Step(3);
            Bullet bullet = Assert.Single(Bullets);
            Assert.Equal(GameFixture.Ship.Position.X, bullet.Position.X);
            _fixture.Hold();
            // A released frame, so the next press counts as a new one.
            _fixture.Game.Step();
            _fixture.Press(Keys.Space);
            Assert.Equal(2, Bullets.Length);

            Vector2 before = bullet.Position;
            _fixture.Game.Step();
            Assert.Equal(before + new Vector2(0, -8), bullet.Position);

            // The 8 px step moves it to -height / 2 - 1, one pixel past the wrap threshold, so it
            // reappears below the bottom.
            bullet.Position = new Vector2(100, -bullet.Height / 2 + 7);
            _fixture.Game.Step();
            Assert.Equal(new Vector2(100, 720 + bullet.Height / 2), bullet.Position);

            _fixture.Game.Step(4, 500);
            // Two seconds on, both shots remain; by 2.5 s the first, fired earlier, is gone.
            Assert.Equal(2, Bullets.Length);
            _fixture.Game.Step(1, 500);
            Assert.DoesNotContain(bullet, Bullets);

            // Shots fired after one is gone still get handles of their own.
            _fixture.Press(Keys.Space);
            _fixture.Press(Keys.Space);
            // The surviving second shot and the two new ones make three, and their handles all
            // differ.
            Assert.Equal(3, Bullets.Select(shot => shot.Handle).Distinct().Count());
        }

        [Fact]
        public void AHitTakesOneHealthAndARockAtZeroSplitsDownToTheSmallest()
        {
            _fixture.StartGame();
            Asteroid rock = GameFixture.Rock(GameFixture.Ship.Position, Vector2.Zero);

            _fixture.Press(Keys.Space);
            // The rock's default maxHealth is 4, and one hit leaves 3.
            Assert.Equal(3, rock.Health);

            foreach (int maxHealth in new[] { 4, 2 })
            {
                AsteroidFactory.Instance.Clear();
                rock = GameFixture.Rock(GameFixture.Ship.Position, Vector2.Zero, maxHealth);
                // At 1 health the next hit reaches zero: maxHealth 4 splits into two of 2 at half
                // the scale, then 2 into two of 1; the clear above leaves only the halves to
                // count.
                rock.Health = 1;

                _fixture.Press(Keys.Space);

                Assert.Equal(2, AsteroidFactory.Instance.Asteroids.Count);
                Assert.All(AsteroidFactory.Instance.Asteroids, half =>
                {
                    Assert.Equal(maxHealth / 2, half.MaxHealth);
                    Assert.Equal(rock.Scale / 2, half.Scale);
                });
            }

            AsteroidFactory.Instance.Clear();
            GameFixture.Rock(GameFixture.Ship.Position, Vector2.Zero, 1);
            _fixture.Press(Keys.Space);
            // A rock of maxHealth 1 goes without leaving halves.
            Assert.Empty(AsteroidFactory.Instance.Asteroids);
        }

        [Fact]
        public void ACrashCostsALifeExplodesAndRespawnsTheShipImmuneForTwoSeconds()
        {
            _fixture.StartGame();
            // Two seconds in, the start immunity is over and the first wave has not come.
            _fixture.Game.Step(4, 500);
            GameFixture.Ship.Position = new Vector2(300, 300);

            Asteroid rock = RamShip();

            Assert.Equal("2", GameFixture.HudText("LivesCount"));
            Assert.Equal(new Vector2(640, 360), GameFixture.Ship.Position);
            Explosion explosion = RhinoEntityManager.Instance.Entities.OfType<Explosion>().Single();
            _fixture.Game.Step();
            Assert.True(explosion.Scale.X < 1);
            _fixture.Game.Step(100);
            Assert.Empty(RhinoEntityManager.Instance.Entities.OfType<Explosion>());

            rock.Position = GameFixture.Ship.Position;
            _fixture.Game.Step();
            // Right after the respawn the ship is immune and touching the rock costs nothing;
            // about 1.65 s of 16 ms frames plus these 1 s pass the 2 s immunity, and the same
            // contact then takes a life.
            Assert.Equal("2", GameFixture.HudText("LivesCount"));
            _fixture.Game.Step(2, 500);
            Assert.Equal("1", GameFixture.HudText("LivesCount"));
        }

        [Fact]
        public void WhenTheLastRockIsGoneTheNextWaveHasOneMoreRock()
        {
            _fixture.StartGame();
            _fixture.Game.Step(5, 500);
            Assert.Single(AsteroidFactory.Instance.Asteroids);

            // Emptying the list is enough for the level to start wave 2 on the next frame, and its
            // 2.5 s delay brings two rocks.
            AsteroidFactory.Instance.Asteroids.Clear();
            _fixture.Game.Step();

            Assert.Equal("Wave: 2", GameFixture.Text((FontEntity)Entity("WaveText")));
            _fixture.Game.Step(5, 500);
            Assert.Equal(2, AsteroidFactory.Instance.Asteroids.Count);
        }

        [Fact]
        public void EscPausesTheLevelResumesItAndEnterGoesBackToAFreshMainMenu()
        {
            _fixture.StartGame();

            _fixture.Press(Keys.Escape);
            Assert.Equal(GameState.Paused, StateManager.Instance.Peek());
            Assert.IsType<PauseMenu>(Assert.Single(GameFixture.Menus));
            Vector2 still = GameFixture.Ship.Position;
            _fixture.Hold(Keys.W);
            _fixture.Game.Step(5);
            // While paused the level does not move, so a held W leaves the ship still.
            Assert.Equal(still, GameFixture.Ship.Position);

            _fixture.Hold();
            _fixture.Press(Keys.Escape);
            Assert.Equal(GameState.InGame, StateManager.Instance.Peek());
            Assert.Empty(GameFixture.Menus);
            _fixture.Hold(Keys.W);
            _fixture.Game.Step();
            Assert.NotEqual(still, GameFixture.Ship.Position);

            _fixture.Hold();
            // A rock is added so the empty factory after the reset shows the reset cleared it.
            GameFixture.Rock(new Vector2(100, 100), Vector2.Zero);
            _fixture.Press(Keys.Escape);
            // Esc pauses again and Enter on the pause menu ends the level, leaving MainMenu as the
            // only state on the stack.
            _fixture.Press(Keys.Enter);

            Assert.IsType<MainMenu>(Assert.Single(GameFixture.Menus));
            Assert.Null(RhinoXNAAdapter.Instance.Level);
            Assert.Empty(RhinoEntityManager.Instance.Entities);
            Assert.Empty(RhinoHUDManager.Instance.Entities);
            Assert.Empty(AsteroidFactory.Instance.Asteroids);
            Assert.Equal(new[] { GameState.MainMenu }, StateManager.Instance.ToArray());
        }

        [Fact]
        public void LosingTheLastLifeEndsTheGameAndANewGameStartsAfresh()
        {
            _fixture.StartGame();
            for (int life = 0; life < 3; life++)
            {
                // Each round waits 2.5 s so the immunity is over, then clears the wave's rocks so
                // the ram rock is the only one.
                _fixture.Game.Step(5, 500);
                AsteroidFactory.Instance.Clear();
                RamShip();
            }

            Assert.Equal(GameState.GameOver, StateManager.Instance.Peek());
            Assert.IsType<GameOverMenu>(GameFixture.Menus.Last());

            _fixture.Press(Keys.Enter);
            Assert.IsType<MainMenu>(Assert.Single(GameFixture.Menus));
            // The first Enter leaves game over for a single main menu, and the second starts a new
            // game whose lives, wave and rocks are all back at their start.
            _fixture.Press(Keys.Enter);

            Assert.Equal("3", GameFixture.HudText("LivesCount"));
            Assert.Equal("Wave: 1", GameFixture.Text((FontEntity)Entity("WaveText")));
            Assert.Empty(AsteroidFactory.Instance.Asteroids);
        }
    }
}
