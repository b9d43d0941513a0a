/*
 * Checks the windows shown when something is found during a level: the collectible window, the
 * achievement tooltip and the achievements list. It also checks the per-user evidence and criminal
 * tag flags. Most tests start from TestGame.playing(1), so level 1 is already running when the
 * first click lands. The collectible window holds script execution while it is open and is held
 * back while the tutorial flag is set. The achievement tooltip appears after a delay and hides on
 * its own. Flags are read back both through RescueTeamLogicHelper and straight from the profile.
 */
using ni.game.achievements;
using ni.game.based;
using ni.game.based.text;
using ni.game.logic;
using ni.manuscript;
using ni.ui;
using ni.utils.str;
using rescueteam.logic;
using rescueteam.ui;
using Xunit;

namespace RescueTeam.Tests
{
	public class FoundWindowTests
	{
		private static string text(BaseObject window, string child) { return window.getChildByName<TextObjectTMP>(child).getText(); }

		[Fact]
		public void aFoundEvidenceTagShowsTheCollectibleWindowUntilOk()
		{
			using (TestGame game = TestGame.playing(1))
			{
				// Clicking the plant finds evidence tag 3, and the window's title, name and icon
				// come from that tag.
				game.input("click:plant");

				CollectibleFoundWindow window = game.window<CollectibleFoundWindow>();
				Assert.True(window.isActive());
				Assert.Equal("%rare_plant_found%", text(window, "WindowTitleText"));
				Assert.Equal("%evidenceTag3%", text(window, "TitleText"));
				MeshAnimatorObject icon = window.getChildByName<MeshAnimatorObject>("Icon");
				Assert.Equal("gmstandartangrybug", icon.myMesh.String);
				Assert.Equal(1.5f, icon.transform.localScale.x);
				// While the window is open, scripts are expected to be held; OK closes it and lets
				// them run again.
				Assert.False(ManuscriptEngine.isExecutionAllowed());

				game.input("OK");
				Assert.False(window.isActive());
				Assert.True(ManuscriptEngine.isExecutionAllowed());
			}
		}

		[Fact]
		public void theCollectibleWindowWaitsForTutorialsAndClosesWhenTheLevelIsCompleted()
		{
			using (TestGame game = TestGame.playing(1))
			{
				// While the tutorial flag is set, the found window is held back rather than shown.
				GameLogic.Instance.variablesManager.setVariableValue(ni.game.logic.SystemStrings.str_IsTutorialActive, 1);
				game.input("click:plant");
				CollectibleFoundWindow window = game.window<CollectibleFoundWindow>();
				Assert.False(window.isActive());

				GameLogic.Instance.variablesManager.setVariableValue(ni.game.logic.SystemStrings.str_IsTutorialActive, 0);
				// No input runs between clearing the flag and this set, yet the window is expected
				// to be active right after it.
				GameLogic.Instance.variablesManager.setVariableValue(Str.create("evidenceTag5"), 1);
				Assert.True(window.isActive());
				// Finishing both victims and waiting 600 ms completes the level, which is expected
				// to close a found window that is still open.
				game.input("click:victim", "click:victim2", "wait:600");
				Assert.False(window.isActive());
			}
		}

		[Fact]
		public void completedAchievementsAreShownInTurnAndKept()
		{
			using (TestGame game = TestGame.playing(1))
			{
				// The achievement completed by the first victim is shown after 2600 ms of waiting,
				// not at once.
				game.input("click:victim", "wait:2600");

				AchieveFoundWindow window = game.window<AchieveFoundWindow>();
				Assert.True(window.isActive());
				Assert.Equal("%achieve0_name%", text(window, "AchieveName"));
				Assert.Equal("collected 1/3", text(window, "CollectedAchievesText"));
				Assert.Equal("achico1", window.getChildByName<MeshAnimatorObject>("AchieveIcon").myMesh.String);
				Assert.Contains("achiev_recieved", GameLogic.Instance.soundManager.played);

				// Another 4100 ms of waiting hides the tooltip with no input.
				game.input("wait:4100");
				Assert.False(window.isActive());

				// After the level ends, the achievements window still lists achievement 0 as done:
				// item0 carries its icon achico1 and a ticked box, and item1 is not ticked.
				game.input("click:victim2", "wait:4000", "GOTO_MENU", "GOTO_ACHIEVES");
				AchievesWindow achieves = game.window<AchievesWindow>();
				Assert.Equal("collected 1/3", text(achieves, "CollectedText"));
				GridLayout items = (GridLayout)achieves.getChildByName<NISlideAreaNew>("NISlideAreaNew").getContentContainer();
				BaseObject first = items.getChildByName<BaseObject>("item0");
				BaseObject second = items.getChildByName<BaseObject>("item1");
				Assert.Equal("achico1", first.getChildByName<MeshAnimatorObject>("achieveLogo").myMesh.String);
				Assert.True(first.getChildByName<NICheckboxMesh>("achieveCheckbox").isChecked());
				Assert.Equal("achico0", second.getChildByName<MeshAnimatorObject>("achieveLogo").myMesh.String);
				Assert.False(second.getChildByName<NICheckboxMesh>("achieveCheckbox").isChecked());
			}
		}

		[Fact]
		public void showAchieveWindowStartsThePollingAndOkClosesTheTooltip()
		{
			using (TestGame game = new TestGame())
			{
				// The event marks achievement 2 as completed before showAchieveWindow starts the
				// polling, which finds and shows it 2600 ms later.
				GameLogic.Instance.eventManager.fireEvent(new TriggerCompletedEvent("achieveCompleted", 2));
				game.input("showAchieveWindow", "wait:2600");

				AchieveFoundWindow window = game.window<AchieveFoundWindow>();
				Assert.Equal("%achieve2_name%", text(window, "AchieveName"));
				game.input("OK");
				Assert.False(window.isActive());
			}
		}

		[Fact]
		public void evidenceAndCriminalTagFlagsAreKeptInTheProfile()
		{
			using (TestGame game = TestGame.playing(1))
			{
				Assert.False(RescueTeamLogicHelper.isEvidenceWasShown(3));
				RescueTeamLogicHelper.setEvidenceTagShown(3);
				RescueTeamLogicHelper.setCriminalTagShown(4);
				Assert.True(RescueTeamLogicHelper.isEvidenceWasShown(3));
				Assert.True(RescueTeamLogicHelper.isCriminalTagWasShown(4));
				// The flag is stored in the profile under the user's name, so the newbie's
				// evidence 3 becomes the key newbie_EVIDENCE_SHOWN_3.
				Assert.True(GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey("newbie_EVIDENCE_SHOWN_3", false));

				// Clicking the clue and finishing the level marks criminal tag 2 as found, with
				// its variable at 1, and leaves tag 1 not found.
				game.input("click:clue", "click:victim", "click:victim2", "wait:600");
				Assert.True(RescueTeamLogicHelper.isCriminalTagFound(2));
				Assert.False(RescueTeamLogicHelper.isCriminalTagFound(1));
				Assert.Equal(1, RescueTeamLogicHelper.getCriminalTagVariableValue(2));

				// A bare text object is enough for setTotalCoinsText, which is expected to write
				// the total after this completion, 503.
				TextObjectTMP coins = BaseObject.createObject<TextObjectTMP>();
				RescueTeamLogicHelper.setTotalCoinsText(coins);
				Assert.Equal("503", coins.getText());
			}
		}
	}
}
