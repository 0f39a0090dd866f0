using System.Linq;
using AsteroidsGame.Base_Objects;
using AsteroidsGame.Menus;
using Xunit;

namespace AsteroidsGame.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        private readonly GameFixture _fixture;

        public StartTests(GameFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void GameStartsOnTheMainMenuLoadedFromItsLoadFile()
        {
            _fixture.ToMainMenu();

            Assert.Equal(GameState.MainMenu, StateManager.Instance.Peek());
            MainMenu menu = Assert.IsType<MainMenu>(Assert.Single(GameFixture.Menus));
            Assert.Equal(new[] { "nebula", "MM-Focus", "MM-Start", "MM-Help", "MM-Credits", "MM-Exit" },
                GameFixture.Items(menu).Select(item => item.Sprite.Handle));
        }
    }
}
