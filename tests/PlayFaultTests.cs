/*
 * Checks three play rules on a level started through the menu: two rocks that meet reverse once
 * and part, a bullet stops at the first rock it hits, and one crash costs one life even when the
 * respawn point holds a rock.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using AsteroidsGame.Game_Objects;
using Xunit;

namespace AsteroidsGame.Tests
{
    /// <summary>
    /// The three faults in play: each test fails where the fault is back.
    /// </summary>
    [Collection("Game")]
    public class PlayFaultTests
    {
        private readonly GameFixture _fixture;

        public PlayFaultTests(GameFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void RocksThatMeetBounceApartOnce()
        {
            _fixture.StartGame();
            Asteroid left = GameFixture.Rock(new Vector2(300, 150), new Vector2(1, 0));
            // At 0.5 scale these rocks, 50 px apart on one row, already overlap, so the first step
            // must turn both around.
            Asteroid right = GameFixture.Rock(new Vector2(350, 150), new Vector2(-1, 0));

            _fixture.Game.Step();

            Assert.Equal(new Vector2(-1, 0), left.MovementDirection);
            Assert.Equal(new Vector2(1, 0), right.MovementDirection);

            // Ten more frames must part them with no second reversal.
            _fixture.Game.Step(10);

            Assert.False(left.BasicBoundingBox.Intersects(right.BasicBoundingBox));
            Assert.Equal(new Vector2(-1, 0), left.MovementDirection);
            Assert.Equal(new Vector2(1, 0), right.MovementDirection);
        }

        [Fact]
        public void AShotIsSpentByItsFirstHit()
        {
            _fixture.StartGame();
            Vector2 at = GameFixture.Ship.Position;
            Asteroid hit = GameFixture.Rock(at, Vector2.Zero);
            hit.Health = 1;
            // Both rocks sit under the shot; the first, at 1 health, splits into two halves, so 3
            // rocks all at full health show the second was never hit.
            GameFixture.Rock(at, Vector2.Zero);

            _fixture.Press(Keys.Space);

            Assert.DoesNotContain(hit, AsteroidFactory.Instance.Asteroids);
            Assert.Equal(3, AsteroidFactory.Instance.Asteroids.Count);
            Assert.All(AsteroidFactory.Instance.Asteroids, rock => Assert.Equal(rock.MaxHealth, rock.Health));
            Assert.Empty(RhinoXNA.RhinoGameObjects.RhinoEntityManager.Instance.Entities.OfType<Bullet>());
        }

        [Fact]
        public void OneCrashCostsOneLife()
        {
            _fixture.StartGame();
            // Past the start blink, before the first wave comes.
            _fixture.Game.Step(4, 500);
            GameFixture.Ship.Position = new Vector2(200, 200);
            GameFixture.Rock(new Vector2(200, 200), Vector2.Zero);
            // This rock is at the respawn point, so the ship crashes onto the first rock and
            // respawns onto this one in the same frame.
            GameFixture.Rock(new Vector2(640, 360), Vector2.Zero);

            _fixture.Game.Step();

            Assert.Equal("2", GameFixture.HudText("LivesCount"));
        }
    }
}
