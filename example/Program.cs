// The host: does Unity's part for the game and nothing more. It puts a RescueTeamBootManager on
// a GameObject, runs Awake and Start, then frames, and passes the user's words as input:
//   <ACTION>        a button press, fired as the ActionEvent the button fires (GOTO_MAP, PLAY_LEVEL_1, ...)
//   click:<role>    a click on the first entity with that role (and the engine's MouseClickEvent)
//   wait:<ms>       that much game time passes
// The save folder is ./save, or the folder named by RESCUETEAM_SAVE.
using System;
using ni.game.logic;
using rescueteam;
using UnityEngine;

namespace example
{
	public static class Program
	{
		private const float FRAME_SECONDS = 0.02f;

		public static void Main(string[] args)
		{
			string saveFolder = Environment.GetEnvironmentVariable("RESCUETEAM_SAVE");
			if (!string.IsNullOrEmpty(saveFolder)) UserProfilesManager.saveFolder = saveFolder;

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
				int frames = (int)Math.Ceiling(int.Parse(word.Substring(5)) / 1000f / FRAME_SECONDS);
				for (int i = 0; i < frames; i++) frame(boot, FRAME_SECONDS);
				return;
			}
			if (word.StartsWith("click:"))
			{
				GameLogic.Instance.levelManager.clickEntity(ni.utils.str.Str.create(word.Substring(6)));
			}
			else
			{
				GameLogic.Instance.eventManager.fireEvent(new ActionEvent(word, null));
			}
			frame(boot, 0);
		}
	}
}
