/*
 * Boots the game through TestGame without entering a level and checks what start-up leaves behind:
 * the registered actions and features, frame settings, the global resources, which system windows
 * are open, and how the user profile is loaded. Profile text handed to TestGame covers the saved,
 * corrupt and absent cases. One test points TestGame at a copied resource folder so a file can be
 * removed without touching the shared one.
 */
using System.IO;
using ni.game.achievements;
using ni.game.based.text;
using ni.game.logic;
using ni.game.logic.actions;
using ni.game.logic.features;
using ni.manuscript;
using ni.ui;
using ni.utils.str;
using rescueteam;
using rescueteam.ui;
using UnityEngine;
using Xunit;

namespace RescueTeam.Tests
{
	public class BootTests
	{
		[Fact]
		public void bootRegistersTheGameAndOpensTheSystemWindowsHidden()
		{
			using (TestGame game = new TestGame())
			{
				foreach (string action in new[] { "setSelectorByName", "fireResourceAddedEvent", "createBaseOfWorker", "insertBrain", "runAround", "delayProgressbar", "harvestEffect", "createIconsCarousel", "createMovingCloud", "repeater", "checkCraft", "addActorToBase", "processActionsForObject", "saveDotPositions", "changePart", "gooddogSwimWorkAction", "addThermometer", "circlesEffect", "openFailedMenu", "sendWorker", "throwObject", "traderCounterAction", "startSnowAction" })
				{
					// The action name is the assertion's message, so a failure names the action
					// that was not registered.
					Assert.True(ActionFabric.isRegistered(Str.create(action)), action);
				}
				Assert.True(FeatureFabric.isRegistered(SystemStrings.str_workCompleted));
				Assert.True(FeatureFabric.isRegistered(RescueTeamStrings.str_gooddogWorkerBaseFeature));
				Assert.NotNull(FeatureBase.myClickConditionHook);
				Assert.Equal(0, QualitySettings.vSyncCount);
				Assert.Equal(60, Application.targetFrameRate);
				// The resource at index 2 must be relax, so the order of the global resources
				// matters.
				Assert.Equal("relax", GameLogic.Instance.globalResourcesManager.getNameOfResourceAtIndex(2).String);

				Assert.False(RescueTeamBootManager.myLevelMainUIWindow.isActive());
				Assert.False(game.window<AchieveFoundWindow>("Data/Windows/AchieveFound").isActive());
				Assert.False(game.window<CraftCompleteWindow>("Data/Windows/CraftCompleteWindow").isActive());
				Assert.False(game.window<CollectibleFoundWindow>("Data/Windows/CollectibleFoundWindow").isActive());
				Assert.False(game.window<CertificateFoundWindow>("Data/Windows/CertificateFoundWindow").isActive());
				Assert.False(game.window<LevelWinPopup>("Data/Windows/LevelWinPopup").isActive());
				Assert.False(game.window<RescueTeamPauseWindow>("Data/Windows/PauseGameBoxStandard").isActive());

				// Of the windows checked here, only the main menu is open, showing the default
				// player's name.
				MainMenuWindow menu = game.window<MainMenuWindow>("Data/Windows/mainMenuStandard");
				Assert.True(menu.isActive());
				Assert.Equal("newbie", menu.getChildByName<TextObjectTMP>("UserName").getText());
			}
		}

		[Fact]
		public void withNoProfileFileTheDefaultPlayerGetsShopPoints()
		{
			using (TestGame game = new TestGame())
			{
				Assert.Equal("newbie", GameLogic.Instance.userProfilesManager.getCurrentUserName().String);
				Assert.Equal(500, GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey("expert_SHOP_POINTS"));
				// With no profile given, start-up writes profile.json into the test's save folder.
				Assert.True(File.Exists(Path.Combine(game.saveFolder, "profile.json")));
			}
		}

		[Fact]
		public void aCorruptProfileShowsTheInfoWindowAndClosingItSetsTheDefaultPlayer()
		{
			using (TestGame game = new TestGame("{not json"))
			{
				InfoWindow info = game.window<InfoWindow>("Data/Windows/infoWindow");
				Assert.True(info.isActive());
				// The info text is asserted as the literal key, percent signs included.
				Assert.Equal("%USER_PROFILES_INFO_FILE_ERROR%", info.getChildByName<TextObjectTMP>("InfoText").getText());
				MainMenuWindow menu = game.window<MainMenuWindow>("Data/Windows/mainMenuStandard");
				// Until the info window is closed no user name is shown, so the field is empty.
				Assert.Equal("", menu.getChildByName<TextObjectTMP>("UserName").getText());

				// OK closes the info window, after which the default player newbie is shown, with
				// no achievements completed.
				game.input("OK");

				Assert.False(info.isActive());
				Assert.Equal("newbie", menu.getChildByName<TextObjectTMP>("UserName").getText());
				Assert.Equal(0, AchieveManager.getCompletedAchievesCount());
			}
		}

		[Fact]
		public void aMissingAchievementsConfigGoesToTheDebugScreen()
		{
			string resources = ni.ResourceFiles.root;
			// A unique folder under the temp path holds a full copy of Resources, so deleting
			// achieve.json there leaves the real files alone. The N format writes the Guid as 32
			// hex digits without hyphens.
			string copy = Path.Combine(Path.GetTempPath(), "rescueteam-resources-" + System.Guid.NewGuid().ToString("N"));
			foreach (string file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(copy, Path.GetRelativePath(resources, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			// Without this file start-up must record exactly one exception on the debug screen,
			// while the main menu still opens.
			File.Delete(Path.Combine(copy, "Data", "achieve.json"));
			try
			{
				using (TestGame game = new TestGame(null, copy))
				{
					Assert.Single(GameLogic.Instance.debugScreen.exceptions);
					Assert.True(game.window<MainMenuWindow>().isActive());
				}
			}
			finally
			{
				// The copy is deleted even when an assertion fails.
				Directory.Delete(copy, true);
			}
		}

		[Fact]
		public void theSavedPlayerComesBackWithPurchasesAndAchievements()
		{
			// Keys inside a user carry the user name as a prefix. SHOP_ITEM_PURCHASED_2 sets the
			// shop2 purchase counter to 1 and leaves shop1 at 0. ACHIEVE_1 marks achievement index
			// 1 complete but not index 0, out of 3.
			string profile = "{\"currentUser\":\"expert\",\"users\":{\"expert\":{\"expert_SHOP_ITEM_PURCHASED_2\":true,\"expert_ACHIEVE_1\":true}}}";
			using (TestGame game = new TestGame(profile))
			{
				Assert.Equal("expert", game.window<MainMenuWindow>("Data/Windows/mainMenuStandard").getChildByName<TextObjectTMP>("UserName").getText());
				Assert.Equal(1, GameLogic.Instance.variablesManager.getVariableValueAsInt(Str.create("global.shop2.purchase.counter")));
				Assert.Equal(0, GameLogic.Instance.variablesManager.getVariableValueAsInt(Str.create("global.shop1.purchase.counter")));
				Assert.Equal(3, AchieveManager.getAchievesCount());
				Assert.True(AchieveManager.getAchieve(1).getCompleted());
				Assert.False(AchieveManager.getAchieve(0).getCompleted());
			}
		}
	}
}
