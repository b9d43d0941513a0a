// Stand-in for the ni engine library: the boot manager, configuration, application flags and helpers.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using ni.events;
using ni.game.logic;
using ni.ui;
using ni.utils.str;
using UnityEngine;

namespace ni.game.based
{
	public class DataModel
	{
		private readonly Dictionary<int, LevelData> myLevels = new Dictionary<int, LevelData>();
		private readonly List<Str> myResources = new List<Str>();

		public void readStartData() { readData(); }

		// the levels' data files and the resource order of Config/resources
		public void readData()
		{
			if (myResources.Count == 0) myResources.AddRange(readResourceNames());
		}

		// the game's resources, in their order
		public static List<Str> readResourceNames()
		{
			List<Str> names = new List<Str>();
			if (ResourceFiles.tryRead("Config/resources") is JsonArray list) foreach (JsonNode n in list) names.Add(Str.create((string)n));
			return names;
		}

		public LevelData getLevelData(int levelNum)
		{
			LevelData data;
			if (!myLevels.TryGetValue(levelNum, out data))
			{
				string path = LevelManager.getLevelPath(levelNum);
				data = ResourceFiles.tryRead(path) is JsonObject level ? new LevelData(new ni.serialization.JsonSerializer(level)) : null;
				myLevels[levelNum] = data;
			}
			return data;
		}

		public int getResourceOrder(Str name) { return myResources.IndexOf(name); }
	}

	public class LevelData
	{
		private readonly ni.serialization.JsonSerializer myJson;
		public LevelData(ni.serialization.JsonSerializer json) { myJson = json; }
		public int ThreeStarsLevelTime { get { return myJson.getInt("stars3Time", 0) / 1000; } }

		public object getVariableValue(Str name)
		{
			ni.serialization.JsonSerializer values = myJson.getObject("startValues");
			return values == null || !values.has(name.String) ? null : values.getFloat(name.String, 0);
		}
	}

	public class BaseConfig
	{
		public static bool FORCE_4x3 = false;
		private static BaseConfig ourInstance;
		public static BaseConfig Instance { get { if (ourInstance == null) ourInstance = new BaseConfig(); return ourInstance; } }

		public readonly object windowTweens = new object();
		public readonly object dialogTweens = new object();
		private readonly Camera myCamera = new GameObject("Camera").AddComponent<Camera>();
		private ni.serialization.JsonSerializer myConstants;

		// Config/sourceConstants holds every source constant the game asks for
		private ni.serialization.JsonSerializer constants()
		{
			if (myConstants == null) myConstants = ni.serialization.JsonSerializer.createFromTextFile(Str.create("Config/sourceConstants"), true);
			return myConstants;
		}

		public int getIntSourceConstant(string key) { return constants().getInt(key, 0); }
		public float getFloatSourceConstant(string key) { return constants().getFloat(key, 0); }
		public bool getBoolSourceConstant(string key) { return constants().getBool(key, false); }
		public Str getStrSourceConstant(string key) { return constants().getStr(key); }
		public Camera getCamera() { return myCamera; }
	}

	public class BaseApplication
	{
		// build constants of the full standard build
		public const bool DEMO_IS_ON = false;
		// the collector's edition that the player owns: not owned
		public static bool myIsCollectorMode = false;
		public static float getSafeAreaOffset() { return 0; }
	}

	public class EEApplication : BaseApplication
	{
		public static bool DEMO_IS_ON_FINISHED = false;
	}

	public static class Starter
	{
		public static bool isEditor() { return false; }
	}

	public static class Cheats
	{
		public static bool needAllUnlocked = false;
		public static bool needOpenAllExtraLevels = false;
	}

	public static class Extra
	{
		public const int ExtraEventLevelNumberStart = 100;
		public const int ExtraEventLevelCount = 10;
	}

	public static class Game
	{
		public static Str getCurrentLocaleKey() { return Str.create("en"); }
	}

	// localized strings of Data/Localization/en: "%key%" gives its text, or stays as it is
	public class Localization
	{
		private JsonObject myStrings;

		public string getText(string key)
		{
			if (myStrings == null) myStrings = ResourceFiles.tryRead("Data/Localization/en") as JsonObject ?? new JsonObject();
			if (key.Length > 2 && key.StartsWith("%") && key.EndsWith("%"))
			{
				JsonNode text = myStrings[key.Substring(1, key.Length - 2)];
				if (text != null) return (string)text;
			}
			return key;
		}

		public string getText(Str key) { return getText(key.String); }
	}

	public class TinyModel
	{
		public DataModel getGameDataModel() { return BaseBootManager.Instance.getDataModel(); }
	}

	public class ExtraLevelList
	{
		public List<ni.utils.calc.CalcVarBase> getVariables(Str type)
		{
			return DataModel.readResourceNames().ConvertAll(name => new ni.utils.calc.CalcVarBase(name, 0));
		}
	}

	public static class L
	{
		public static readonly Localization localization = new Localization();
		public static readonly TinyModel tinymdl = new TinyModel();
		public static readonly ExtraLevelList extralevellist = new ExtraLevelList();
		public static bool isThreeStarsProgressShowed() { return true; }
	}

	public static class RendererUtility
	{
		public static void moveLayerHeight(Transform transform, float height) { }
	}

	public class MessageGodBoxFabric : IWindowFabric
	{
		public UIWindowBaseObject createWindow() { return BaseObject.createObject<UIWindowBase>(); }
	}

	public class BaseBootManager : MonoBehaviour
	{
		public static BaseBootManager Instance;
		private readonly Queue<Action> myLoadingJobs = new Queue<Action>();
		private DataModel myDataModel;
		private bool myIsLoading;

		public DataModel getDataModel() { return myDataModel; }

		public virtual void Awake()
		{
			Instance = this;
		}

		public virtual void Start()
		{
			GameLogic.Instance.eventManager.registerListener<LevelLoadedEvent>(onLevelLoadedHandler);
			GameLogic.Instance.eventManager.registerListener<LevelUnLoadedEvent>(onLevelUnLoadedHandler);
			GameLogic.Instance.eventManager.registerListener<ChangePlayerEvent>(onChangePlayerHandler);
			GameLogic.Instance.eventManager.registerListener<MouseClickEvent>(evt => GameLogic.Instance.levelManager.onClick());
			GameLogic.Instance.eventManager.registerListener<ActionEvent>(evt => GameLogic.Instance.windowManager.pressButton(evt.ACTION));
			GameLogic.Instance.levelManager.setLevelObjectType(getLevelType());
			onStartBeginProcess();
			myDataModel = createDataModel();
			onProcessDataModel(myDataModel);
			onStartEndProcess();
			myIsLoading = true;
		}

		// a loading job a frame; when they are done, time runs
		public virtual void Update()
		{
			if (myLoadingJobs.Count > 0)
			{
				myLoadingJobs.Dequeue()();
				return;
			}
			if (myIsLoading)
			{
				myIsLoading = false;
				return;
			}
			GameLogic.Instance.update(Time.deltaTime);
		}

		public bool isLoading() { return myIsLoading || myLoadingJobs.Count > 0; }

		protected void addLoadingJob(Action job) { myLoadingJobs.Enqueue(job); }

		// the game is loaded: to the main menu
		protected void started() { GameLogic.Instance.eventManager.fireEvent(new ActionEvent("GOTO_MENU", null)); }

		public static void tryToChangePlayer(Str userName)
		{
			GameLogic.Instance.userProfilesManager.setCurrentUserName(userName);
			GameLogic.Instance.eventManager.fireEvent(new ChangePlayerEvent());
		}

		protected virtual void onStartBeginProcess() { }
		protected virtual void onStartEndProcess() { }
		protected virtual DataModel createDataModel() { return new DataModel(); }
		protected virtual void onProcessDataModel(DataModel model) { }
		protected virtual Type getLevelType() { return typeof(LevelObject); }
		public virtual Type getTutorialWindowClass() { return null; }
		public virtual bool openPauseMenu() { return false; }
		public virtual void toggleShowUI() { }
		public virtual void showUI(bool isShow) { }
		public virtual void openOptionsWindow() { }
		public virtual void addGlobalResource() { }
		protected virtual void onChangePlayerHandler(ChangePlayerEvent evt) { }
		protected virtual void onLevelLoadedHandler(LevelLoadedEvent evt) { }
		protected virtual void onLevelUnLoadedHandler(LevelUnLoadedEvent evt) { }
		protected virtual void bindHandler(EntityObject entity) { }
		protected virtual void unbindHandler(EntityObject entity) { }
		public virtual int getIntSourceConstant(string key) { return BaseConfig.Instance.getIntSourceConstant(key); }
		public virtual float getFloatSourceConstant(string key) { return BaseConfig.Instance.getFloatSourceConstant(key); }
		public virtual bool getBoolSourceConstant(string key) { return BaseConfig.Instance.getBoolSourceConstant(key); }
		public virtual Str getStrSourceConstant(string key) { return BaseConfig.Instance.getStrSourceConstant(key); }
		public virtual BaseDialogWindow createDialogWindow() { return null; }
		public virtual float getWorkTimeCoeff(EntityObject targetEntity) { return 1; }
		protected void loadCameraFilterIfNecessary() { }

		// a briefing: its comic plays, then what follows
		protected void loadAndRunBriefing(Str name, Action onFinished)
		{
			Debug.Log("briefing: " + name);
			onFinished();
		}

		protected void processAfterword(Str windowName, Action callback)
		{
			ni.game.briefings.Comics comics = ni.game.briefings.Comics.getAfterwordComics(windowName);
			if (comics != null) comics.play(callback);
			else callback();
		}

		protected Str getConfirmationResetLevelWindow() { return Str.create("Data/Windows/confirmationWindow"); }

		protected void playLevel(string levelNum) { GameLogic.Instance.levelManager.loadLevel(int.Parse(levelNum)); }

		protected void replayLevel()
		{
			LevelObject level = LevelObject.getLevelObject();
			if (level != null) GameLogic.Instance.levelManager.loadLevel(level.getLevelNum());
		}

		protected void playNextLevel()
		{
			LevelObject level = LevelObject.getLevelObject();
			if (level != null) GameLogic.Instance.levelManager.loadLevel(level.getLevelNum() + 1);
		}
	}
}

namespace ni.utils
{
	using ni.game.based;

	public static class Utils
	{
		public static int getIntSourceConstant(string key) { return BaseBootManager.Instance.getIntSourceConstant(key); }
		public static float getFloatSourceConstant(string key) { return BaseBootManager.Instance.getFloatSourceConstant(key); }
		public static bool getBoolSourceConstant(string key) { return BaseBootManager.Instance.getBoolSourceConstant(key); }
		public static Str getStrSourceConstant(string key) { return BaseBootManager.Instance.getStrSourceConstant(key); }
	}
}

namespace ni.utils.debug
{
	public static class DebugConfig
	{
		public static bool getBool(string key, bool def) { return def; }
	}
}

namespace ni.camera
{
	public static class CameraUtils
	{
		public static float getMinX16x9() { return -9.6f; }
		public static float getMaxX16x9() { return 9.6f; }
		public static Vector3 getRightTopPoint() { return new Vector3(9.6f, 5.4f, 0); }
		public static bool isCurrentAspect_4x3_OrLess() { return false; }
		public static void adjustBetween_21x9_And_4x3(Camera camera, float size) { camera.orthographicSize = size; }
		public static void excludeLayer(Camera camera, string layer) { }
	}
}

namespace ni.utils.mesh
{
	using ni.game.based;

	public static class MeshUtils
	{
		public static void createPlaneMesh(BaseObject obj, float width, float height) { obj.transform.localScale = new Vector3(width, height, 1); }
	}
}

namespace ni.utils.material
{
	public static class MaterialUtils
	{
		public static readonly Str shaderHSBA = Str.create("HSBA");
	}
}
