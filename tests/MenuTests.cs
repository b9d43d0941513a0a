/*
 * Checks the main menu's routes: the map briefing, returning to the last map, the window each
 * button opens, and when the pause window may open. Each test drives a fresh TestGame with input
 * words and looks windows up by type or by path. The pause tests expect pausing to switch tutorial
 * scripts off and to close an achievement tooltip first. They also expect it to refuse while a
 * found window or the tutorial is up.
 */
using ni.game.achievements;
using ni.game.logic;
using ni.manuscript;
using ni.ui;
using rescueteam;
using rescueteam.ui;
using Xunit;

namespace RescueTeam.Tests
{
	public class MenuTests
	{
		[Fact]
		public void theMapBriefingRunsOnlyTheFirstTime()
		{
			using (TestGame game = new TestGame())
			{
				// The map is entered twice, the second time from the lobby, yet the briefing line
				// is printed once. The played flag is kept in the profile under a key with no user
				// name.
				game.input("GOTO_MAP", "GOTO_MENU", "GOTO_MAP_FROM_LOBBY");

				Assert.Equal(1, game.count("briefing: Map"));
				Assert.True(GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey("MAP_COMICS_PLAYED", false));
				Assert.True(game.window<UIWindowBase>("Data/Windows/map").isActive());
			}
		}

		[Fact]
		public void returnToMapLoadsTheLastMapEntered()
		{
			using (TestGame game = new TestGame())
			{
				// RETURN_TO_MAP is expected to go to the map entered last, here the extra map. The
				// main menu window is then no longer in the window list.
				game.input("GOTO_EXTRA_MAP", "GOTO_MENU", "RETURN_TO_MAP");

				Assert.Equal(1, game.count("briefing: MapExtra"));
				Assert.True(game.window<UIWindowBase>("Data/Windows/mapExtra").isActive());
				Assert.Null(game.window<UIWindowBase>("Data/Windows/mainMenuStandard"));
			}
		}

		[Fact]
		public void eachMenuButtonOpensItsWindow()
		{
			using (TestGame game = new TestGame())
			{
				string[][] buttons = {
					new[] { "GOTO_DEBUG_MAP", "Data/Windows/debugMap" }, new[] { "GOTO_MENU", "Data/Windows/mainMenuStandard" },
					new[] { "GOTO_EVIDENCE", "Data/Windows/evidence" }, new[] { "GOTO_CRIMINAL_TAGS", "Data/Windows/criminalTags" },
					new[] { "GOTO_OPTIONS", "Data/Windows/options" }, new[] { "GOTO_ACHIEVES", "Data/Windows/achieves" },
					new[] { "GOTO_SCIENCE", "Data/Windows/ShopBox" }, new[] { "GOTO_AUTHORS", "Data/Windows/authors" },
					new[] { "CHANGE_PLAYER", "Data/Windows/changePlayerWindow" } };
				// Each button is pressed in turn and its window is checked by path. The button
				// name is the assertion message, so a failing step names itself.
				foreach (string[] button in buttons)
				{
					game.input(button[0]);
					Assert.True(game.window<UIWindowBaseObject>(button[1]).isActive(), button[0]);
				}
				// Two of these paths are expected to open as the game's own window types.
				Assert.IsType<RescueTeamOptionsWindow>(game.window<UIWindowBaseObject>("Data/Windows/options"));
				Assert.IsType<ShopWindow>(game.window<UIWindowBaseObject>("Data/Windows/ShopBox"));
			}
		}

		[Fact]
		public void pauseSwitchesTutorialScriptsOffAndShowsThePauseWindow()
		{
			using (TestGame game = new TestGame())
			{
				game.input("PAUSE_GAME");

				// lastTutorialScriptsState keeps whether tutorial scripts were on before the pause
				// (here true), while the scripts themselves are switched off.
				Assert.True(OptionsWindow.lastTutorialScriptsState);
				Assert.False(ManuscriptEngine.isEnabledScriptsForType(SystemStrings.str_tutorial));
				Assert.True(game.window<RescueTeamPauseWindow>().isActive());
			}
		}

		[Fact]
		public void pauseCancelsTheAchieveTooltipFirst()
		{
			using (TestGame game = new TestGame())
			{
				AchieveFoundWindow tooltip = game.window<AchieveFoundWindow>();
				// The tooltip is shown directly, not through the polling, so PAUSE_GAME finds it
				// open.
				tooltip.showAchieve(AchieveManager.getAchieve(0));

				game.input("PAUSE_GAME");

				Assert.False(tooltip.isActive());
				Assert.True(game.window<RescueTeamPauseWindow>().isActive());
			}
		}

		[Fact]
		public void pauseDoesNotOpenOverAFoundWindowOrATutorial()
		{
			using (TestGame game = new TestGame())
			{
				// Firing the event opens a found window for evidence tag 0, and the pause window
				// is expected not to open over it.
				GameLogic.Instance.eventManager.fireEvent(new CollectibleFoundEvent(ni.utils.str.Str.create("evidenceTag0"), true));
				game.input("PAUSE_GAME");
				Assert.False(game.window<RescueTeamPauseWindow>().isActive());

				game.input("OK");
				GameLogic.Instance.variablesManager.setVariableValue(SystemStrings.str_IsTutorialActive, 1);
				game.input("PAUSE_GAME");
				Assert.False(game.window<RescueTeamPauseWindow>().isActive());

				// openPauseMenu reports whether it opened the menu: false while the tutorial flag
				// is 1, and true once it is 0.
				Assert.True(game.boot.openPauseMenu() == false);
				GameLogic.Instance.variablesManager.setVariableValue(SystemStrings.str_IsTutorialActive, 0);
				Assert.True(game.boot.openPauseMenu());
			}
		}
	}
}
