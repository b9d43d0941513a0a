using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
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
		/// <summary>
		/// Each writable static field mapped to the value it had right after its type was
		/// initialized.
		/// </summary>
		private static readonly Dictionary<FieldInfo, object> ourStartValues = new Dictionary<FieldInfo, object>();

		// the values the static fields of the game and of the engine stand-in have when their types are initialized
		static TestGame()
		{
			List<Type> types = new List<Type>(typeof(RescueTeamBootManager).Assembly.GetTypes());
			types.AddRange(typeof(GameLogic).Assembly.GetTypes());
			foreach (Type type in types)
			{
				// An open generic type has no class constructor to run and no static values to
				// read.
				if (type.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					// Constants cannot be set and readonly fields cannot be reassigned, so only
					// writable statics are recorded and restored.
					if (!field.IsLiteral && !field.IsInitOnly) ourStartValues[field] = field.GetValue(null);
				}
			}
		}

		/// <summary>
		/// Each game gets a folder of its own, so no saved profile carries over between tests.
		/// </summary>
		public readonly string saveFolder = Path.Combine(Path.GetTempPath(), "rescueteam-test-" + Guid.NewGuid().ToString("N"));
		public RescueTeamBootManager boot;
		public readonly StringWriter output = new StringWriter();
		private readonly TextWriter myConsole = Console.Out;

		// resources: a folder of the game's data in place of the program's own
		public TestGame(string profileText = null, string resources = null)
		{
			if (resources != null) ni.ResourceFiles.root = resources;
			Directory.CreateDirectory(saveFolder);
			// The profile is written before the game starts so that it is loaded at startup.
			if (profileText != null) File.WriteAllText(Path.Combine(saveFolder, "profile.json"), profileText);
			UserProfilesManager.saveFolder = saveFolder;
			// Engine state is renewed before Program.start so that the game starts on fresh state.
			GameLogic.Instance = new GameLogic();
			MF.reset();
			UnitWorkQueue.reset();
			ManuscriptEngine.reset();
			// The console is redirected before start so that count also sees lines written at
			// startup.
			Console.SetOut(output);
			boot = example.Program.start();
		}

		// the game in level n, started: its start window closed and the first click made
		public static TestGame playing(int level, string profileText = null)
		{
			TestGame game = new TestGame(profileText);
			game.input("PLAY_LEVEL_" + level, "wait:1500", "START", "click:nobody");
			return game;
		}

		public void input(params string[] words)
		{
			foreach (string word in words) example.Program.input(boot, word);
		}

		public T window<T>() where T : UIWindowBaseObject { return GameLogic.Instance.windowManager.findWindow<T>(); }

		public T window<T>(string path) where T : UIWindowBaseObject
		{
			// Returns the first window of the type with that path, or null when none is open.
			foreach (UIWindowBaseObject w in GameLogic.Instance.windowManager.myWindows) if (w is T t && w.myWindowPath.String == path) return t;
			return null;
		}

		public int count(string consoleLine)
		{
			int n = 0;
			// Each line must match in full. Trailing whitespace, including a '\r', is ignored.
			foreach (string line in output.ToString().Split('\n')) if (line.TrimEnd() == consoleLine) n++;
			return n;
		}

		public T level<T>() where T : ni.game.based.LevelObject { return (T)ni.game.based.LevelObject.getLevelObject(); }

		// the game is left: its level unloaded, the game's statics back to their start
		public void Dispose()
		{
			// The level is unloaded while the game's state is still in place, before the statics
			// are reset.
			GameLogic.Instance.levelManager.unloadCurrent();
			foreach (KeyValuePair<FieldInfo, object> field in ourStartValues) field.Key.SetValue(null, field.Value);
			Console.SetOut(myConsole);
			Directory.Delete(saveFolder, true);
		}
	}
}
