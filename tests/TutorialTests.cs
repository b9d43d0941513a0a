/*
 * Drives the tutorial script of level 2 and reads its progress from the tutorial flag, the face
 * tutorial box and lines printed to the console. The first box is up as soon as the level loads.
 * Both the hint checkbox kept in the profile's storage and the pause menu decide whether tutorial
 * scripts run.
 */
using ni.game.logic;
using ni.manuscript;
using ni.ui;
using ni.utils.str;
using rescueteam.ui;
using Xunit;

namespace RescueTeam.Tests
{
	// The tutorial script of Data/Levels/level2.
	public class TutorialTests
	{
		private static float tutorialActive() { return GameLogic.Instance.variablesManager.getVariable(SystemStrings.str_IsTutorialActive).getValue(); }

		[Fact]
		public void faceTutorialBoxCommandsOpenFaceTutorialBoxes()
		{
			using (TestGame game = new TestGame())
			{
				// The first box is up right after loading, and the flag is at 1.
				game.input("PLAY_LEVEL_2");
				FaceTutorialBox box = game.window<FaceTutorialBox>();
				Assert.True(box.isActive());
				Assert.Equal("%tutorial_send_workers%", box.getChildByName<ni.game.based.text.TextObjectTMP>("Text").getText());
				Assert.Equal(1, tutorialActive());

				// After 100 ms the script reaches its end box, printed once, and clears the flag.
				game.input("wait:100");
				Assert.Equal(1, game.count("window shown: faceTutorialBox | Text: %tutorial_end%"));
				Assert.Equal(0, tutorialActive());
			}
		}

		[Fact]
		public void withTheHintCheckboxOffTheTutorialEndsAfterItsFirstCommand()
		{
			// The checkbox state sits in storage, outside the user entries, and turning it off
			// here stops the script after its first command.
			string profile = "{\"currentUser\":\"newbie\",\"storage\":{\"CURRENT_HINT_CHECKBOX_STATE\":false},\"users\":{}}";
			using (TestGame game = new TestGame(profile))
			{
				game.input("PLAY_LEVEL_2", "wait:100");

				Assert.Equal(1, game.count("script tutorial_ ended"));
				Assert.Equal(0, game.count("window shown: faceTutorialBox | Text: %tutorial_save_victims%"));
				Assert.False(ManuscriptEngine.isEnabledScriptsForType(SystemStrings.str_tutorial));
				Assert.Equal(0, tutorialActive());
			}
		}

		[Fact]
		public void thePauseMenuSwitchesTutorialScriptsOffWhileItIsOpen()
		{
			using (TestGame game = new TestGame())
			{
				game.input("PLAY_LEVEL_2", "wait:1500", "START", "click:nobody", "PAUSE_GAME");
				Assert.True(OptionsWindow.lastTutorialScriptsState);
				Assert.False(ManuscriptEngine.isEnabledScriptsForType(SystemStrings.str_tutorial));
				Assert.True(GameLogic.Instance.gameTimer.isPaused());

				// CONTINUE closes the pause window and restores what the pause took: tutorial
				// scripts run again and the game timer goes on.
				game.input("CONTINUE");
				Assert.False(game.window<RescueTeamPauseWindow>().isActive());
				Assert.True(ManuscriptEngine.isEnabledScriptsForType(SystemStrings.str_tutorial));
				Assert.False(GameLogic.Instance.gameTimer.isPaused());
			}
		}
	}
}
