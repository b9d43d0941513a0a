// Stand-in for the ni engine library: levels built from their level file (Data/Levels/level<n>),
// with entities, features, start values, strings, tasks and goals.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using ni.animation.mesh;
using ni.events;
using ni.game.logic;
using ni.game.logic.features;
using ni.game.spots;
using ni.manuscript;
using ni.serialization;
using ni.ui;
using ni.utils;
using ni.utils.calc;
using ni.utils.str;
using UnityEngine;

namespace ni.game.logic
{
	public class LevelLoadedEvent : AbstractEvent
	{
		public readonly ni.game.based.LevelObject levelObject;
		public LevelLoadedEvent(ni.game.based.LevelObject level) { levelObject = level; }
	}

	public class LevelUnLoadedEvent : AbstractEvent { }

	public class LevelManager
	{
		private Type myLevelObjectType = typeof(ni.game.based.LevelObject);
		private UIWindowBaseObject myScreenWindow;

		public static string getLevelPath(int levelNum) { return "Data/Levels/level" + levelNum; }

		public void setLevelObjectType(Type type) { myLevelObjectType = type; }
		public void createUnshadingTween(float duration) { }
		public void fadingOn() { }

		// a screen window replaces the screen before it; anything else is a level
		public void loadLevelOrWindow(Str path)
		{
			unloadCurrent();
			if (path.String.StartsWith("Data/Windows/"))
			{
				myScreenWindow = GameLogic.Instance.windowManager.loadWindow(path);
			}
			else
			{
				loadLevelFile(path.String);
			}
		}

		public void loadLevel(int levelNum) { loadLevelOrWindow(Str.create(getLevelPath(levelNum))); }

		public void unloadCurrent()
		{
			if (myScreenWindow != null) { myScreenWindow.destroy(); myScreenWindow = null; }
			ni.game.based.LevelObject level = ni.game.based.LevelObject.getLevelObject();
			if (level != null)
			{
				level.destroy();
				GameLogic.Instance.gameObjectDescriptorManager.unbindAll();
				ni.game.logic.workqueue.UnitWorkQueue.reset();
				GameLogic.Instance.gameTimer.killAll();
				GameLogic.Instance.stage.getTImer().killAll();
				Debug.Log("level unloaded: " + level.getLevelNum());
				GameLogic.Instance.eventManager.fireEvent(new LevelUnLoadedEvent());
			}
		}

		private void loadLevelFile(string path)
		{
			JsonSerializer json = new JsonSerializer(ResourceFiles.read(path) as JsonObject);
			ni.game.based.LevelObject level = (ni.game.based.LevelObject)typeof(ni.game.based.BaseObject).GetMethod("createObject").MakeGenericMethod(myLevelObjectType).Invoke(null, new object[] { null, true });
			GameLogic.Instance.gameTimer.resume();
			GameLogic.Instance.gameTimer.resetCounter();
			level.load(json);
			Debug.Log("level loaded: " + level.getLevelNum());
			GameLogic.Instance.eventManager.fireEvent(new LevelLoadedEvent(level));
		}

		// a click: the first click after the start unpauses the gameplay
		public void onClick()
		{
			if (ni.game.based.LevelObject.getLevelObject() != null && ni.game.based.EELevelObject.myWaitForFirstClick)
			{
				ni.game.based.EELevelObject.myWaitForFirstClick = false;
				MF.device.setPaused(false);
			}
		}

		// clicks the first entity of the role: its click feature runs
		public bool clickEntity(Str role)
		{
			List<EntityObject> entities = GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(role);
			GameLogic.Instance.eventManager.fireEvent(new MouseClickEvent());
			if (entities.Count == 0) return false;
			FeatureBasedComponent features = entities[0].get<FeatureBasedComponent>();
			FeatureBase click = features == null ? null : features.myFeatures.Find(f => f.myIsClick);
			if (click == null) return false;
			bool isDone = click.click(entities[0]);
			if (!isDone) Debug.Log("entity " + role + ": click refused");
			return isDone;
		}
	}
}

namespace ni.game.based
{
	public class StartValues
	{
		private readonly List<ni.utils.calc.Variable> myVariables = new List<ni.utils.calc.Variable>();
		public List<ni.utils.calc.Variable> getVariablesList() { return myVariables; }
	}

	public class LevelTask
	{
		private readonly Str myVariable;
		private readonly float myValue;
		public LevelTask(Str variable, float value) { myVariable = variable; myValue = value; }
		public bool isComplete() { return GameLogic.Instance.variablesManager.getVariable(myVariable).getValue() >= myValue; }
	}

	public class WeatherObject : BaseObject
	{
		public readonly EETransformData TransformDataComponent = new EETransformData();
		public Str myMesh;
	}

	public static class ParticlesEffects
	{
		public static WeatherObject snow(Str mesh, Str sequence, float a, float b, float c, float d, float e)
		{
			WeatherObject weather = BaseObject.createObject<WeatherObject>();
			weather.name = "snow";
			weather.myMesh = mesh;
			return weather;
		}
	}

	public class LevelObject : BaseObject
	{
		private static LevelObject ourLevelObject;
		private int myLevelNum = -1;
		private Str myWindowName;
		private bool myIsCompleted;
		private float my3StarsTime, my2StarsTime, my1StarsTime;
		private readonly Dictionary<Str, Str> myLevelStrings = new Dictionary<Str, Str>();
		private readonly List<LevelTask> myTasks = new List<LevelTask>();
		private readonly List<CArray<EntityObject>> myLayers = new List<CArray<EntityObject>>();
		protected readonly List<Manuscript> myScripts = new List<Manuscript>();
		protected StartValues startValues;
		public WeatherObject myWeatherObject;
		public readonly BaseObject GridgroundLayer = createObject<BaseObject>();

		public static LevelObject getLevelObject() { return ourLevelObject != null && !ourLevelObject.isDestroyed() ? ourLevelObject : null; }

		public int getLevelNum() { return myLevelNum; }
		public Str getWindowName() { return myWindowName; }
		public void setCompleted(bool isCompleted) { myIsCompleted = isCompleted; }
		public bool isCompleted() { return myIsCompleted; }
		public virtual float getLevel3StarsTime() { return my3StarsTime; }
		public float getLevel2StarsTime() { return my2StarsTime; }
		public float getLevel1StarsTime() { return my1StarsTime; }
		public int getTasksCount() { return myTasks.Count; }
		public LevelTask getTask(int i) { return myTasks[i]; }
		public virtual bool isReadyToStart() { return true; }
		public virtual void setReadyToStart(bool value) { }
		public virtual void prepareForEditor(int xSize, int ySize) { }
		protected void prepareStructure(object structure) { }
		public virtual bool upgradeAllBuildings() { return false; }

		public CArray<EntityObject> getEntities(int layer) { return layer < myLayers.Count ? myLayers[layer] : new CArray<EntityObject>(); }

		public virtual Str getLevelString(Str name)
		{
			Str value;
			return name != null && myLevelStrings.TryGetValue(name, out value) ? value : Str.Empty;
		}

		public virtual void serialize(JsonSerializer serializer)
		{
			serializer.add("levelNum", myLevelNum);
			if (myWindowName != null) serializer.add("windowName", myWindowName.String);
		}

		protected virtual void _unSerializeImpl(JsonSerializer serializer, bool callOnCreate)
		{
			myLevelNum = serializer.getInt("levelNum", -1);
			myWindowName = serializer.getStr("windowName", Str.create("level" + myLevelNum));
			my3StarsTime = serializer.getFloat("stars3Time", 0);
			my2StarsTime = serializer.getFloat("stars2Time", 0);
			my1StarsTime = serializer.getFloat("stars1Time", 0);
		}

		protected virtual void onEntityLoaded(int layer, EntityObject entity) { }
		public virtual void onLoaded() { }
		protected void startTasksListening() { }

		// builds the level: values, strings, variables, entities, scripts and goals
		public void load(JsonSerializer json)
		{
			ourLevelObject = this;
			_unSerializeImpl(json, true);
			VariablesManager variables = GameLogic.Instance.variablesManager;
			JsonSerializer values = json.getObject("startValues");
			startValues = new StartValues();
			if (values != null)
			{
				foreach (string key in values.keys())
				{
					float value = values.getFloat(key, 0);
					startValues.getVariablesList().Add(new Variable(Str.create(key), value));
					variables.define(Str.create(key), value);
				}
			}
			JsonSerializer strings = json.getObject("levelStrings");
			if (strings != null) foreach (string key in strings.keys()) myLevelStrings[Str.create(key)] = strings.getStr(key);
			JsonSerializer.Array entities = json.getArray("entities");
			List<EntityObject> loaded = new List<EntityObject>();
			for (int i = 0; entities != null && i < entities.size(); i++) loaded.Add(loadEntity(entities.getItem(i)));
			for (int i = 0; i < loaded.Count; i++) loadBlackboard(loaded[i], entities.getItem(i).getObject("blackboard"));
			JsonSerializer.Array scripts = json.getArray("scripts");
			for (int i = 0; scripts != null && i < scripts.size(); i++) myScripts.Add(Manuscript.load(scripts.getItem(i)));
			JsonSerializer.Array goals = json.getArray("goals");
			for (int i = 0; goals != null && i < goals.size(); i++)
			{
				JsonSerializer goal = goals.getItem(i);
				myTasks.Add(new LevelTask(goal.getStr("var"), goal.getFloat("value", 1)));
				listenVariable(variables.getVariable(goal.getStr("var")), (v, o, n) => checkGoals());
			}
			JsonSerializer.Array triggers = json.getArray("triggers");
			for (int i = 0; triggers != null && i < triggers.size(); i++) addTrigger(triggers.getItem(i));
			listenEvents<SpawnEntityEvent>(e => Debug.Log("entity " + EntityUtils.getRole(e.entity) + ": spawned at " + e.entity.get<EETransformData>().get()));
			listenEvents<ni.game.gameresources.events.ResourcesAddedEvent>(e => Debug.Log("resources added at " + e.myPosition + ": " + string.Join(", ", e.myResources.ConvertAll(r => r.getName() + " " + r.getValue()))));
			EELevelObject.myWaitForFirstClick = false;
			onLoaded();
			if (json.getBool("upgradeBuildings", false) && upgradeAllBuildings()) Debug.Log("buildings upgraded");
			foreach (Manuscript script in myScripts) script.start();
		}

		// {"var", "value", "trigger", "parameter"}: fires the trigger once the variable reaches the value
		private void addTrigger(JsonSerializer json)
		{
			CalcVarBase variable = GameLogic.Instance.variablesManager.getVariable(json.getStr("var"));
			float value = json.getFloat("value", 1);
			string trigger = json.getString("trigger", "");
			JsonNode parameterNode = json.myObject["parameter"];
			object parameter = parameterNode is JsonValue v && v.TryGetValue(out string text) ? text : parameterNode == null ? null : (int)parameterNode;
			bool isFired = false;
			listenVariable(variable, (var, oldValue, newValue) =>
			{
				if (isFired || newValue < value) return;
				isFired = true;
				GameLogic.Instance.eventManager.fireEvent(new TriggerCompletedEvent(trigger, parameter));
			});
		}

		// a listener on the variable for as long as the level lives
		private void listenVariable(CalcVarBase variable, ValueListener listener)
		{
			ulong id = variable.addValueListener(listener);
			addDestroyHandler(() => variable.removeValueListener(id));
		}

		// all goals met: the game timer stops and the trigger levelCompleted fires
		private void checkGoals()
		{
			if (myIsCompleted || myTasks.Count == 0) return;
			GameLogic.Instance.eventManager.fireEvent(new TriggerEvent());
			foreach (LevelTask t in myTasks) if (!t.isComplete()) return;
			GameLogic.Instance.gameTimer.pause();
			GameLogic.Instance.eventManager.fireEvent(new TriggerCompletedEvent("levelCompleted", null));
		}

		// {"key": "text"}, or {"key": "@role"} for the first entity of that role
		private static void loadBlackboard(EntityObject entity, JsonSerializer json)
		{
			if (json == null) return;
			foreach (string key in json.keys())
			{
				string value = json.getString(key, "");
				object item = value.StartsWith("@") ? GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(Str.create(value.Substring(1)))[0] : Str.create(value);
				EntityUtils.setBlackboardValue(entity, Str.create(key), item);
			}
		}

		// {"role", "roleType", "layer", "x", "y", "z", "animator", "components": ["EELiftCableRenderer", ...], "parts": [{"name"}], "dots": [{"name","x","y","z"}], "helperRoles": [...], "features": [...], "blackboard": {}}
		private EntityObject loadEntity(JsonSerializer json)
		{
			EntityObject entity = new EntityObject();
			Str role = json.getStr("role");
			entity.myDescriptor = new GameObjectDescriptor(role, json.getStr("roleType"));
			entity.myLayer = json.getInt("layer", 0);
			EETransformData data = entity.get<EETransformData>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EETransformData>());
			data.set(new Vector3(json.getFloat("x", 0), json.getFloat("y", 0), json.getFloat("z", 0)));
			entity.add(new CrossComponent { myName = role });
			foreach (Str component in json.getStrList("components")) entity.add((EntityComponent)Activator.CreateInstance(typeof(EntityComponent).Assembly.GetType("ni.game.logic." + component.String, true)));
			MeshAnimator drawable = entity.get<EEMeshAnimator>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EEMeshAnimator>()).getDrawable();
			drawable.myName = json.getStr("animator", role);
			if (json.getBool("shadow", false)) drawable.setShadow(createObject<BaseObject>());
			JsonSerializer.Array parts = json.getArray("parts");
			for (int i = 0; parts != null && i < parts.size(); i++) drawable.addPart(parts.getItem(i).getStr("name"));
			JsonSerializer.Array dots = json.getArray("dots");
			for (int i = 0; dots != null && i < dots.size(); i++)
			{
				JsonSerializer d = dots.getItem(i);
				entity.myDots.add(new Dot { myData = d.getStr("name"), myPosition = new Vector3(d.getFloat("x", 0), d.getFloat("y", 0), d.getFloat("z", 0)) });
			}
			HelperComponent helper = entity.get<HelperComponent>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<HelperComponent>());
			helper.myHelperRoles.AddRange(json.getStrList("helperRoles"));
			JsonSerializer.Array features = json.getArray("features");
			entity.get<FeatureBasedComponent>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<FeatureBasedComponent>()).myFeatures = entity.myDescriptor.myFeatures;
			for (int i = 0; features != null && i < features.size(); i++)
			{
				FeatureBase feature = FeatureFabric.create(features.getItem(i));
				entity.myDescriptor.myFeatures.Add(feature);
				if (feature is WorkerBaseFeature workerBase)
				{
					workerBase.myWorkerBaseEntity = entity;
					ni.game.logic.workqueue.UnitWorkQueue.addWorkerBase(workerBase.myRole, workerBase);
				}
			}
			entity.add(new TargetInfoComponent { myDescriptor = entity.myDescriptor });
			while (myLayers.Count <= entity.myLayer) myLayers.Add(new CArray<EntityObject>());
			myLayers[entity.myLayer].add(entity);
			GameLogic.Instance.gameObjectDescriptorManager.bindEntity(entity, null, true);
			onEntityLoaded(entity.myLayer, entity);
			return entity;
		}

		private BaseObject myShownWeather;

		public void updateEntities(float seconds)
		{
			if (myWeatherObject != myShownWeather && myWeatherObject != null)
			{
				myShownWeather = myWeatherObject;
				Transform t = myWeatherObject.transform;
				Debug.Log("weather " + myWeatherObject.name + ": on " + (t.parent == GridgroundLayer.transform ? "GridgroundLayer" : "stage") + " at " + t.localPosition + ", turned " + t.eulerAngles);
			}
			if (EELevelObject.myWaitForFirstClick && !MF.device.isPaused()) MF.device.setPaused(true);
			foreach (EntityObject e in GameLogic.Instance.gameObjectDescriptorManager.getEntities().ToArray())
			{
				EEPathFollower follower = e.get<EEPathFollower>();
				if (follower != null) follower.update(seconds);
			}
		}

		public override void destroy()
		{
			base.destroy();
			foreach (Manuscript script in myScripts) script.endOfScript();
		}
	}

	public class EELevelObject : LevelObject
	{
		public const float TIME_PERCENT__FIRE_UPGRADE1 = 0.8f;
		public static float myWorkerRunSpeedCoeff = 1, myWorkerJobSpeedCoeff = 1, myCharacterRunSpeedCoeff = 1, myCharacterJobSpeedCoeff = 1;
		public static bool myWaitForFirstClick;
		public static float myHelicopterHeight = 2f;
		public static float myHelicopterSafeArea = 0.5f;

		// an entity of the animator, in the role of its name; binding it is the caller's
		public static EntityObject createEntityForAnimator(Str animatorName, Str sequence, BaseObject parent = null, SequenceSwitchType type = SequenceSwitchType.Normal)
		{
			EntityObject entity = new EntityObject();
			entity.myDescriptor = new GameObjectDescriptor(animatorName, Str.create("character"));
			entity.get<EETransformData>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EETransformData>());
			MeshAnimator drawable = entity.get<EEMeshAnimator>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EEMeshAnimator>()).getDrawable();
			drawable.myName = animatorName;
			drawable.setSequence(sequence, type);
			entity.add(new HelperComponent());
			entity.add(new SendCharacterTargetSpeedComponent());
			return entity;
		}
	}

	public class BirdsHolder
	{
		public bool myIsActive;
		public Str myAnimator;
		public void setup(Str animator, Str sequence, int layer, int minDelay, int maxDelay, float speed, float minScale, float maxScale) { myAnimator = animator; }
		public void activate() { myIsActive = true; }
		public void deactivate() { myIsActive = false; }
	}

	public class DarkenAllObjects
	{
		public static bool ourIsDarkened;
		public void execute(object target, float deltaTime) { ourIsDarkened = true; }
	}

	public class RemoveDarkenAllObjects
	{
		public void execute(object target, float deltaTime) { DarkenAllObjects.ourIsDarkened = false; }
	}
}

namespace ni.game.logic
{
	using ni.game.based;

	public static class LogicHelper
	{
		public static void removeDarkenFromWindow(UIWindowBaseObject window) { }
		// extra mode: the level being played is an extra level
		public static bool isExtraMode()
		{
			LevelObject level = LevelObject.getLevelObject();
			return level != null && level.getLevelNum() > Extra.ExtraEventLevelNumberStart;
		}

		public static Str getIconName(Str name) { return Str.create("ico" + name); }
		public static Str getIcon2Name(Str name) { return Str.create("ico2" + name); }

		// the first level whose stars the current player has not got
		public static int getFirstNotPassedLevel()
		{
			UserProfilesManager profiles = GameLogic.Instance.userProfilesManager;
			int level = 1;
			while (profiles.getValueOfCurrentUserProfileByKey(profiles.getCurrentUserName() + "_STARS_LEVEL_" + level) > 0) level++;
			return level;
		}

		public static void writeLevelInfoToProfile(string userName, int levelNum, int levelTime)
		{
			UserProfilesManager profiles = GameLogic.Instance.userProfilesManager;
			string key = userName + "_BEST_TIME_LEVEL_" + levelNum;
			int best = profiles.getValueOfCurrentUserProfileByKey(key);
			if (best == 0 || levelTime < best) profiles.setValueOfCurrentUserProfileByKey(key, levelTime);
			profiles.setValueOfCurrentUserProfileByKey(userName + (isExtraMode() ? "_WAS_LAST_PLAYED_EXTRA_LEVEL_COMPLETED" : "_WAS_LAST_PLAYED_LEVEL_COMPLETED"), true);
		}
	}
}
