/*
 * Checks the collector's-edition extras (the biography, FBI file and level guide windows) and the
 * any-click and info popups. Each test uses a fresh TestGame and drives it only through input
 * words. It then reads a window's children by name: their text, enabled and active state, mesh
 * names and transforms. collectorsEdition turns collector mode on after the game has started but
 * before the extras box opens. A standard build leaves that flag at its start value, so there the
 * extra buttons open nothing. Profiles are passed in as JSON text whose keys start with the user
 * name.
 */
using System.Collections.Generic;
using ni.game.based;
using ni.game.based.text;
using ni.game.logic;
using ni.ui;
using rescueteam.ui;
using rescueteam.ui.extra;
using Xunit;

namespace RescueTeam.Tests
{
	// The extras, opened from the collector's edition's extras box; and the windows that the game's
	// other screens open, opened as the host's open: word does.
	public class ExtraWindowTests
	{
		// the extras box of a player who owns the collector's edition
		private static TestGame collectorsEdition(string profile = null)
		{
			TestGame game = new TestGame(profile);
			// The flag is set after the constructor has run the program's start and before
			// EXTRA_WINDOW, so it is in force when the box opens. The game's Dispose puts it back
			// to its start value for the next test.
			BaseApplication.myIsCollectorMode = true;
			game.input("EXTRA_WINDOW");
			// The caller owns the returned game and must dispose it, which is why each test wraps
			// it in a using block.
			return game;
		}

		[Fact]
		public void aStandardBuildShowsTheExtrasBoxWithoutExtras()
		{
			using (TestGame game = new TestGame())
			{
				// Without collector mode the box still opens, but the three extra buttons are
				// expected to open no window, so each lookup by type finds null.
				game.input("EXTRA_WINDOW", "BIOGRAPHY", "FBI_FILES", "LEVEL_GUIDE");
				Assert.True(game.window<ExtraBoxWindow>("Data/Windows/ExtraBox1").isActive());
				Assert.Null(game.window<PersonBiographyWindow>());
				Assert.Null(game.window<FbiFileWindow>());
				Assert.Null(game.window<LevelGuideWindow>());
			}
		}

		/// <summary>
		/// Both helpers look a child up by name under the given window, and the tests rely on that
		/// name existing there.
		/// </summary>
		private static string text(BaseObject window, string child) { return window.getChildByName<TextObjectTMP>(child).getText(); }
		private static bool enabled(BaseObject window, string button) { return window.getChildByName<NIButtonMesh>(button).isEnabled(); }

		private static int stars(BaseObject holder)
		{
			int count = 0;
			// Only direct children named exactly star are counted, so a holder that shows five
			// stars must hold five such objects.
			foreach (BaseObject child in holder.getChildren()) if (child.name == "star") count++;
			return count;
		}

		[Fact]
		public void personBiographyShowsThePersonAndItsNeighbours()
		{
			using (TestGame game = collectorsEdition())
			{
				game.input("BIOGRAPHY");
				PersonBiographyWindow window = game.window<PersonBiographyWindow>();
				// The first person is shown on opening, and the left arrow is off because there is
				// no person before it.
				Assert.Equal("%biographyPerson1%", text(window, "secondTitleText"));
				Assert.Equal("101", text(window, "friendsCountText"));
				Assert.Equal("11", text(window, "groupsCountText"));
				Assert.Equal("achico2_1", window.getChildByName<MeshAnimatorObject>("achieveIcon2").myMesh.String);
				Assert.Equal("Courage \nKindness ", text(window, "textBlock4"));
				Assert.Equal(5, stars(window.getChildByName<DisplayObject>("starsHolder1")));
				Assert.Equal(1, stars(window.getChildByName<DisplayObject>("starsHolder2")));
				Assert.False(enabled(window, "LeftButton"));
				Assert.True(enabled(window, "RightButton"));

				// One RIGHT moves to the next person, and the friend count moves with it, from 101
				// to 102.
				game.input("RIGHT");
				Assert.Equal("%biographyPerson2%", text(window, "secondTitleText"));
				Assert.Equal("102", text(window, "friendsCountText"));

				// The loop presses RIGHT eleven more times (i from 2 to 12), twelve presses in
				// all, so the window lands on person 1 + 12 = 13. That is the last person, where
				// only the left arrow is on.
				for (int i = 2; i < 13; i++) game.input("RIGHT");
				Assert.Equal("%biographyPerson13%", text(window, "secondTitleText"));
				Assert.True(enabled(window, "LeftButton"));
				Assert.False(enabled(window, "RightButton"));
			}
		}

		[Fact]
		public void fbiFileOpensTheNextFileOnlyFromItsLevel()
		{
			using (TestGame game = collectorsEdition())
			{
				// With a fresh profile only the first file is open, so both arrows are off.
				game.input("FBI_FILES");
				FbiFileWindow window = game.window<FbiFileWindow>();
				Assert.Equal("%fbiFile1%", text(window, "secondTitleText"));
				Assert.Equal("%fbiFileDescription1%", text(window, "descriptionText"));
				Assert.False(enabled(window, "LeftButton"));
				Assert.False(enabled(window, "RightButton"));
			}
			// The profile gives the newbie one star on each of levels 1 to 9. The loop puts a
			// comma before every key but the first, and the closing }}} ends the user, users and
			// root objects. For example, level 2 appends ,"newbie_STARS_LEVEL_2":1.
			string profile = "{\"currentUser\":\"newbie\",\"users\":{\"newbie\":{";
			for (int level = 1; level <= 9; level++) profile += (level > 1 ? "," : "") + "\"newbie_STARS_LEVEL_" + level + "\":1";
			using (TestGame game = collectorsEdition(profile + "}}}"))
			{
				game.input("FBI_FILES");
				Assert.True(enabled(game.window<FbiFileWindow>(), "RightButton"));
				// These stars open only the second file, so after one RIGHT the right arrow is off
				// again.
				game.input("RIGHT");
				Assert.Equal("%fbiFile2%", text(game.window<FbiFileWindow>(), "secondTitleText"));
				Assert.False(enabled(game.window<FbiFileWindow>(), "RightButton"));
			}
		}

		[Fact]
		public void levelGuideShowsStarsTimesAndResourcesOfTheLevel()
		{
			// The best time is kept in milliseconds: 65000 ms is 65 seconds, which the window
			// shows below as 01:05.
			string profile = "{\"currentUser\":\"newbie\",\"users\":{\"newbie\":{\"newbie_STARS_LEVEL_1\":2,\"newbie_BEST_TIME_LEVEL_1\":65000}}}";
			using (TestGame game = collectorsEdition(profile))
			{
				game.input("LEVEL_GUIDE");
				LevelGuideWindow window = game.window<LevelGuideWindow>();
				Assert.Equal("Guide to level 1", text(window, "levelGuideLabel"));
				Assert.Equal("Level 1", text(window, "secondTitleText"));
				Assert.True(window.getChildByName<MeshAnimatorObject>("Star1").isActive());
				Assert.False(window.getChildByName<MeshAnimatorObject>("Star2").isActive());
				Assert.Equal("00:49", text(window, "3starsTime"));
				Assert.Equal("01:05", text(window, "yourTime"));
				Assert.Equal("Send the workers to both victims.", text(window, "guide_txt"));
				Assert.Equal("20", text(window, "resourceText0"));
				Assert.Equal("10", text(window, "resourceText1"));
				Assert.False(enabled(window, "LeftButton"));
				Assert.True(enabled(window, "RightButton"));

				// setup is called directly, without an input word, to move the guide to level 103.
				// The test expects it to be labelled as extra level 3 and to be the last guide,
				// with its right arrow off.
				window.setup(103);
				Assert.Equal("Guide to extra level 3", text(window, "levelGuideLabel"));
				Assert.Equal("Level 3", text(window, "secondTitleText"));
				Assert.False(enabled(window, "RightButton"));
			}
		}

		[Fact]
		public void anyClickWindowClosesOnAClickAfterAMoment()
		{
			using (TestGame game = new TestGame())
			{
				// The open: word takes a window's name and opens that window as the game's other
				// screens do.
				game.input("open:AnyClickWindow");
				AnyClickWindow window = game.window<AnyClickWindow>();
				bool closed = false;
				// The delegate is set only after opening, so it records just whether a later close
				// reaches it.
				window.myClosedDelegate = () => closed = true;
				Assert.Equal("%any_click_text%", text(window, "Text"));

				// A click right after opening is ignored. Only after 100 ms of waiting does a
				// click close the window and call the delegate.
				game.input("click:nobody");
				Assert.True(window.isActive());
				game.input("wait:100", "click:nobody");
				Assert.False(window.isActive());
				Assert.True(closed);
			}
		}

		[Fact]
		public void infoPopupsShowTheirTextOnTheirBackground()
		{
			using (TestGame game = new TestGame())
			{
				// Both popups are opened before either is checked, and each is then found by its
				// type.
				game.input("open:BonusButtonInfoPopup", "open:LobbyInfoPopup");

				BonusButtonInfoPopup bonus = game.window<BonusButtonInfoPopup>();
				Assert.Equal("Textures/ui/level/messagebarbg2", bonus.myBackTexture.String);
				Assert.Equal("BrushtypeSemiboldBoldYellow31_OutlineDarkRed", bonus.getChildByName<TextObjectTMP>("Title").myFontStyle.String);
				Assert.Equal("%bonus_button_info%", text(bonus, "Title"));

				LobbyInfoPopup lobby = game.window<LobbyInfoPopup>();
				TextObjectTMP title = lobby.getChildByName<TextObjectTMP>("Title");
				Assert.Equal("Textures/ui/lobby/tip3", lobby.myBackTexture.String);
				// The lobby popup is expected to carry its own indent, title alignment, fit width
				// and a -5 degree turn about z, all set by opening it by name.
				Assert.Equal(0.36f, lobby.myHorizontalIndent);
				Assert.Equal("ArialBoldBrown23", title.myFontStyle.String);
				Assert.Equal("Center", title.myAlignment);
				Assert.Equal(200, title.myFitToWidth);
				Assert.Equal(-5f, lobby.transform.localRotation.eulerAngles.z);
			}
		}
	}
}
