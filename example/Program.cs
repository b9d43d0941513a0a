// The host: does Unity's part for the game and nothing more. It puts a RescueTeamBootManager on
// a GameObject, runs Awake and Start, then frames, and passes the user's words as input:
//   <ACTION>        a button press, fired as the ActionEvent the button fires (GOTO_MAP, PLAY_LEVEL_1, ...)
//   click:<role>    a click on the first entity with that role (and the engine's MouseClickEvent)
//   wait:<ms>       that much game time passes
//   open:<Window>   opens one of the windows made for the game's other screens (AnyClickWindow, BonusButtonInfoPopup, LobbyInfoPopup)
// The save folder is ./save, or the folder named by RESCUETEAM_SAVE.
using System;
using ni.game.logic;
using ni.ui;
using ni.utils.str;
using rescueteam;
using rescueteam.ui;
using UnityEngine;

namespace example
{
	public static class Program
	{
		/// <summary>
		/// One frame advances game time by 20 ms, so every wait is rounded up to a whole number of
		/// these frames.
		/// </summary>
		private const float FRAME_SECONDS = 0.02f;

		public static void Main(string[] args)
		{
			string saveFolder = Environment.GetEnvironmentVariable("RESCUETEAM_SAVE");
			if (!string.IsNullOrEmpty(saveFolder)) UserProfilesManager.saveFolder = saveFolder;

			// The save folder has to be set before start(), because Awake and Start already run
			// inside it.
			RescueTeamBootManager boot = start();
			foreach (string word in args) input(boot, word);
		}

		public static RescueTeamBootManager start()
		{
			GameObject gameObject = new GameObject("BootManager");
			RescueTeamBootManager boot = gameObject.AddComponent<RescueTeamBootManager>();
			boot.Awake();
			boot.Start();
			while (boot.isLoading()) frame(boot, 0);
			return boot;
		}

		public static void frame(RescueTeamBootManager boot, float seconds)
		{
			Time.deltaTime = seconds;
			Time.realtimeSinceStartup += seconds;
			boot.Update();
		}

		public static void input(RescueTeamBootManager boot, string word)
		{
			if (word.StartsWith("wait:"))
			{
				// For example, wait:50 gives 50 / 1000 / 0.02 = 2.5 frames, which rounds up to 3
				// frames (60 ms). wait:0 runs no frames at all.
				int frames = (int)Math.Ceiling(int.Parse(word.Substring(5)) / 1000f / FRAME_SECONDS);
				for (int i = 0; i < frames; i++) frame(boot, FRAME_SECONDS);
				return;
			}
			if (word.StartsWith("open:"))
			{
				open(word.Substring(5));
			}
			else if (word.StartsWith("click:"))
			{
				GameLogic.Instance.levelManager.clickEntity(Str.create(word.Substring(6)));
			}
			else
			{
				GameLogic.Instance.eventManager.fireEvent(new ActionEvent(word, null));
			}
			// A zero-length frame lets the engine handle the input without advancing game time.
			frame(boot, 0);
		}
	
		// the windows that the game's other screens open
		private static void open(string window)
		{
			WindowManager windows = GameLogic.Instance.windowManager;
			// A window name not listed here is ignored, and nothing opens.
			switch (window)
			{
				case "AnyClickWindow":
					windows.openWindow<AnyClickWindow>(Str.create("Data/Windows/AnyClickWindow"), WindowType.System);
					break;
				case "BonusButtonInfoPopup":
					BonusButtonInfoPopup bonus = windows.openWindow<BonusButtonInfoPopup>(Str.create("Data/Windows/BonusButtonInfoPopup"), WindowType.Popup, null, false);
					bonus.initialize(0, 0, 0.3f);
					bonus.setTexts("%bonus_button_info%");
					bonus.showNow();
					break;
				case "LobbyInfoPopup":
					LobbyInfoPopup lobby = windows.openWindow<LobbyInfoPopup>(Str.create("Data/Windows/LobbyInfoPopup"), WindowType.Popup, null, false);
					lobby.initialize(0, 0, 0.3f);
					lobby.setTexts("%lobby_info%");
					lobby.showNow();
					break;
			}
		}
	}
}
