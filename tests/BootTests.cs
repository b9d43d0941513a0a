using ni.game.based.text;
using ni.game.logic;
using rescueteam.ui;
using Xunit;

namespace RescueTeam.Tests
{
	public class BootTests
	{
		[Fact]
		public void bootsToTheMainMenuWithTheDefaultPlayer()
		{
			using (TestGame game = new TestGame())
			{
				MainMenuWindow menu = game.window<MainMenuWindow>();
				Assert.NotNull(menu);
				Assert.True(menu.isActive());
				Assert.Equal("Data/Windows/mainMenuStandard", menu.myWindowPath.String);
				Assert.Equal("newbie", menu.getChildByName<TextObjectTMP>("UserName").getText());
				Assert.Equal(500, GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey("expert_SHOP_POINTS"));
			}
		}
	}
}
