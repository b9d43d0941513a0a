/*
 * Follows a level through its life in the game: loading from its file, the start window and pause,
 * and completion with its stars, shop points and sounds. It also covers per-player values, extra
 * and certificate levels, replay, leaving early and serializing. Tests listen on the event manager
 * to record actions and pause changes, read profile keys that start with the user name, and count
 * lines the game prints. The play helper runs a whole level, so the wait between the two victims
 * sets how long the level takes and so how many stars it earns. Disposing each game unloads the
 * level and restores the statics.
 */
using System.Collections.Generic;
using ni.game.achievements;
using ni.game.based.text;
using ni.game.logic;
using ni.game.logic.workqueue;
using ni.serialization;
using ni.ui;
using ni.utils.str;
using rescueteam;
using rescueteam.ui;
using Xunit;

namespace RescueTeam.Tests
{
	public class LevelTests
	{
		/// <summary>
		/// Reads an integer profile value of the current user; the keys passed in already include
		/// the user name.
		/// </summary>
		private static int profile(string key) { return GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(key); }
		private static float variable(string name) { return GameLogic.Instance.variablesManager.getVariable(Str.create(name)).getValue(); }

		[Fact]
		public void aLevelLoadsFromItsFileAndStartsOnTheFirstClick()
		{
			using (TestGame game = new TestGame())
			{
				List<string> actions = new List<string>();
				int pauseChanges = 0;
				// Both listeners are registered before the level loads, so they see every action
				// and pause change from the start.
				GameLogic.Instance.eventManager.registerListener<ActionEvent>(e => actions.Add(e.ACTION));
				GameLogic.Instance.eventManager.registerListener<PauseChangedEvent>(e => pauseChanges++);
				game.input("PLAY_LEVEL_1");

				RescueTeamLevel level = game.level<RescueTeamLevel>();
				Assert.Equal("%levelWindowTitle1%", level.getLevelWindowTitle());
				Assert.Equal("%levelWindowDescription1%", level.getLevelWindowDescription());
				Assert.Equal("herobase", EntityUtils.getRole(level.myWorkerBase).String);
				Assert.Equal(0, variable("IsTutorialActive"));
				// The level file is expected to put two workers at the base.
				Assert.Equal(2, UnitWorkQueue.getWorkersAtBaseCount(SystemStrings.str_worker));
				Assert.Equal(new[] { "booster.worker.speed", "booster.gather" }, level.getBoosterNamesAndTimes().ConvertAll(p => p.boosterName.String));
				Assert.NotNull(GameLogic.Instance.gameObjectDescriptorManager.getRoleFabric(RescueTeamStrings.str_helicopter));
				// Loading a level records it as the newbie's last played level at once, before it
				// starts.
				Assert.Equal(1, profile("newbie_LAST_PLAYED_LEVEL"));
				Assert.Equal(4000, variable("workTimeForWorkerBuild4k"));
				Assert.True(RescueTeamBootManager.myLevelMainUIWindow.isActive());

				game.input("wait:1500");
				// After 1500 ms the two dialog lines have been printed between them. The start
				// window is up and the device is paused.
				Assert.Equal(2, game.count("dialog: %level1_dialog1%") + game.count("dialog: %level1_dialog0%"));
				Assert.True(RescueTeamLevel.myLevelStartWindow.isActive());
				Assert.True(MF.device.isPaused());

				// START closes the start window and the click starts play. The device is unpaused,
				// and pauseChanges is 2: one pause and one resume.
				game.input("START", "click:nobody");
				Assert.False(RescueTeamLevel.myLevelStartWindow.isActive());
				Assert.False(MF.device.isPaused());
				Assert.Equal(2, pauseChanges);
				Assert.Contains("gameplay:started", actions);
				Assert.True(level.isReadyToStart());
			}
		}

		[Fact]
		public void purchasedShopItemsCutTheWorkTimes()
		{
			// Shop items 1 and 8, bought in the profile, are expected to lower the level's work
			// times; for example workTimeForWorkerBuild4k drops from 4000 to 3000.
			string profile = "{\"currentUser\":\"newbie\",\"users\":{\"newbie\":{\"newbie_SHOP_ITEM_PURCHASED_1\":true,\"newbie_SHOP_ITEM_PURCHASED_8\":true}}}";
			using (TestGame game = new TestGame(profile))
			{
				game.input("PLAY_LEVEL_1");

				Assert.Equal(3000, variable("workTimeForWorkerBuild4k"));
				Assert.Equal(3500, variable("workTimeCave"));
				Assert.Equal(2000, variable("workTimeForWorker2k"));
			}
		}

		private static void play(TestGame game, int level, int waitMilliseconds)
		{
			// Runs a level from loading to its end. After the start window, the first victim is
			// clicked, waitMilliseconds pass, the second victim is clicked, and 4000 ms let the
			// win popup appear. In these tests a 55000 ms wait earns two stars and a 100 ms wait
			// earns three.
			game.input("PLAY_LEVEL_" + level, "wait:1500", "START", "click:nobody", "click:victim", "wait:" + waitMilliseconds, "click:victim2", "wait:4000");
		}

		[Fact]
		public void completingALevelGivesStarsAndOnlyTheGainInShopPoints()
		{
			using (TestGame game = new TestGame())
			{
				// Waiting 55000 ms between the victims is expected to earn two stars, the win
				// popup and its sounds.
				play(game, 1, 55000);
				Assert.Equal(2, profile("newbie_STARS_LEVEL_1"));
				Assert.Equal(502, profile("newbie_SHOP_POINTS"));
				Assert.True(game.window<LevelWinPopup>().isActive());
				Assert.Contains("level_finish_joy_2", GameLogic.Instance.soundManager.played);
				Assert.Contains("win_window", GameLogic.Instance.soundManager.played);
				Assert.Contains("salute", GameLogic.Instance.soundManager.played);

				// Shop points are given only for stars gained. The player starts with 500, and two
				// stars make 502. Replaying for three stars adds only the one star gained
				// (lastShopPoints 1), giving 503. A third play with three stars again adds
				// nothing.
				play(game, 1, 100);
				Assert.Equal(3, profile("newbie_STARS_LEVEL_1"));
				Assert.Equal(503, profile("newbie_SHOP_POINTS"));
				Assert.Equal(1, variable("lastShopPoints"));
				Assert.Equal(3, variable("lastLevelStars"));
				Assert.Equal(200, variable("lastLevelTime"));

				play(game, 1, 100);
				Assert.Equal(503, profile("newbie_SHOP_POINTS"));
			}
		}

		[Fact]
		public void theWinPopupWaitsLessTheTimeThatCompletingTheLevelTook()
		{
			using (TestGame game = new TestGame())
			{
				// the level's completion takes a second of real time
				GameLogic.Instance.eventManager.registerListener<ActionEvent>(e => { if (e.ACTION == "levelCompleted") UnityEngine.Time.realtimeSinceStartup += 1; });
				// The last wait is 2600 ms, shorter than the play helper's 4000. The popup is open
				// here because the second of real time spent on completion was taken off its
				// delay.
				game.input("PLAY_LEVEL_1", "wait:1500", "START", "click:nobody", "click:victim", "click:victim2", "wait:2600");
				Assert.True(game.window<LevelWinPopup>().isActive());
			}
		}

		private static string userName(TestGame game) { return game.window<MainMenuWindow>("Data/Windows/mainMenuStandard").getChildByName<TextObjectTMP>("UserName").getText(); }

		[Fact]
		public void aChosenPlayerPlaysWithValuesOfItsOwnAndNoNewbieTime()
		{
			using (TestGame game = new TestGame())
			{
				// The word after CHANGE_PLAYER picks the player; the window then closes and the
				// main menu shows the chosen name.
				game.input("CHANGE_PLAYER", "expert");
				Assert.Null(game.window<RescueTeamChangePlayerWindow>());
				Assert.Equal("expert", userName(game));
				Assert.Equal(500, profile("expert_SHOP_POINTS"));

				// The expert's three-star time is 20000 ms, so a 25000 ms wait is expected to give
				// only two stars. Points and achievements are stored under expert_ keys.
				play(game, 1, 25000);
				Assert.Equal(2, profile("expert_STARS_LEVEL_1"));
				Assert.Equal(502, profile("expert_SHOP_POINTS"));
				Assert.Equal(20000, game.level<RescueTeamLevel>().getLevel3StarsTime());
				Assert.True(AchieveManager.getAchieve(0).getCompleted());

				// Switching back shows the newbie's own values: no stars, 500 points and
				// achievement 0 not completed, because those changes belong to the expert.
				game.input("GOTO_MENU", "CHANGE_PLAYER", "newbie");
				Assert.Equal("newbie", userName(game));
				Assert.Equal(0, profile("newbie_STARS_LEVEL_1"));
				Assert.Equal(500, profile("newbie_SHOP_POINTS"));
				Assert.False(AchieveManager.getAchieve(0).getCompleted());
			}
		}

		[Fact]
		public void anExtraLevelIsSavedAsTheLastExtraLevel()
		{
			using (TestGame game = new TestGame())
			{
				game.input("GOTO_EXTRA_MAP");
				// Level 103 is played from the extra map. It sets the last extra level keys and
				// leaves newbie_LAST_PLAYED_LEVEL unset.
				play(game, 103, 100);
				Assert.Equal(103, profile("newbie_LAST_PLAYED_EXTRA_LEVEL"));
				// The completed flag is printed as false once and reads true once the level is
				// won.
				Assert.Equal(1, game.count("profile: newbie_WAS_LAST_PLAYED_EXTRA_LEVEL_COMPLETED = false"));
				Assert.True(GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey("newbie_WAS_LAST_PLAYED_EXTRA_LEVEL_COMPLETED", false));
				Assert.Equal(3, profile("newbie_STARS_LEVEL_103"));
				Assert.Null(GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKeyAsStr("newbie_LAST_PLAYED_LEVEL"));
				// Extra mode stays on after the win until RETURN_TO_MAP, which goes back to the
				// extra map.
				Assert.True(LogicHelper.isExtraMode());

				game.input("RETURN_TO_MAP");
				Assert.False(LogicHelper.isExtraMode());
				Assert.True(game.window<UIWindowBase>("Data/Windows/mapExtra").isActive());
			}
		}

		[Fact]
		public void aCertificateLevelShowsItsCertificate()
		{
			using (TestGame game = new TestGame())
			{
				// Level 51 is expected to show a certificate window after completion, with its own
				// title and icon.
				play(game, 51, 100);

				CertificateFoundWindow certificate = game.window<CertificateFoundWindow>();
				Assert.True(certificate.isActive());
				Assert.Equal("%sert_bug1%", certificate.getChildByName<TextObjectTMP>("WindowTitleText").getText());
				Assert.Equal("icocertificateground", certificate.getChildByName<ni.game.based.MeshAnimatorObject>("Icon").myMesh.String);
			}
		}

		[Fact]
		public void replayThroughTheConfirmationAndPlayNextLevel()
		{
			using (TestGame game = new TestGame())
			{
				game.input("PLAY_LEVEL_1", "REPLAY_LEVEL_WITH_CONFIRMATION");
				ConfirmationWindowMesh confirmation = game.window<ConfirmationWindowMesh>();
				Assert.Equal("%RESTART_LEVEL?%", confirmation.getChildByName<TextObjectTMP>("FirstText").getText());
				// NO keeps the level, so no unload line is printed.
				game.input("NO");
				Assert.Equal(0, game.count("level unloaded: 1"));

				// YES unloads level 1 once and loads it again, which prints the second load line.
				game.input("REPLAY_LEVEL_WITH_CONFIRMATION", "YES");
				Assert.Equal(1, game.count("level unloaded: 1"));
				Assert.Equal(2, game.count("level loaded: 1"));

				// REPLAY_LEVEL restarts without a confirmation, and PLAY_NEXT_LEVEL then loads
				// level 2.
				game.input("REPLAY_LEVEL", "PLAY_NEXT_LEVEL");
				Assert.Equal(2, game.level<RescueTeamLevel>().getLevelNum());
			}
		}

		[Fact]
		public void leavingAnUnfinishedLevelSavesItsAchievementsAndHidesTheUI()
		{
			using (TestGame game = new TestGame())
			{
				// Only the first victim is saved, so the level is unfinished, yet achievement 0 is
				// completed and the bugradar recipe is opened.
				game.input("PLAY_LEVEL_1", "wait:1500", "START", "click:nobody", "click:victim");
				Assert.True(AchieveManager.getAchieve(0).getCompleted());
				Assert.True(GameLogic.Instance.gameObjectDescriptorManager.getCraftRecipeByName(Str.create("bugradar")).isOpenByUser());

				// Leaving for the menu is expected to write the achievement to the profile and
				// hide the level's main UI.
				game.input("GOTO_MENU");

				Assert.True(GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey("newbie_ACHIEVE_0", false));
				Assert.False(RescueTeamBootManager.myLevelMainUIWindow.isActive());
			}
		}

		[Fact]
		public void aLevelLeftBeforeItsStartDialogNoLongerHearsThePauseWindow()
		{
			using (TestGame game = new TestGame())
			{
				// The level is left before its start dialog. The fog screen opened afterwards is
				// expected to stay open through PAUSE_GAME.
				game.input("PLAY_LEVEL_1", "GOTO_MENU");
				ni.game.tutorial.TutorialManager.openFogScreen();
				game.input("PAUSE_GAME");
				Assert.True(ni.game.tutorial.TutorialManager.isFogScreenOpened());
			}
		}

		[Fact]
		public void serializeWritesOnlyTheWindowTextsThatAreSet()
		{
			using (TestGame game = new TestGame())
			{
				// Serializing right after loading writes the title and the level number but no
				// levelWindowIcon key, because no icon is set.
				game.input("PLAY_LEVEL_1");
				JsonSerializer json = new JsonSerializer();
				game.level<RescueTeamLevel>().serialize(json);

				Assert.Equal("%levelWindowTitle1%", json.getString("levelWindowTitle", null));
				Assert.False(json.has("levelWindowIcon"));
				Assert.Equal(1, json.getInt("levelNum", 0));
			}
		}
	}
}
