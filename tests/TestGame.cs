using System;
using System.IO;
using ni.game.logic;
using ni.game.logic.workqueue;
using ni.manuscript;
using ni.ui;
using rescueteam;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RescueTeam.Tests
{
	// The game started as the host starts it, with a save folder of its own and fresh engine state.
	public class TestGame : IDisposable
	{
		public readonly string saveFolder = Path.Combine(Path.GetTempPath(), "rescueteam-test-" + Guid.NewGuid().ToString("N"));
		public RescueTeamBootManager boot;

		public TestGame(string profileText = null)
		{
			Directory.CreateDirectory(saveFolder);
			if (profileText != null) File.WriteAllText(Path.Combine(saveFolder, "profile.json"), profileText);
			UserProfilesManager.saveFolder = saveFolder;
			GameLogic.Instance = new GameLogic();
			MF.reset();
			UnitWorkQueue.reset();
			ManuscriptEngine.reset();
			boot = example.Program.start();
		}

		public void input(params string[] words)
		{
			foreach (string word in words) example.Program.input(boot, word);
		}

		public T window<T>() where T : UIWindowBaseObject { return GameLogic.Instance.windowManager.findWindow<T>(); }

		public void Dispose() { Directory.Delete(saveFolder, true); }
	}
}
