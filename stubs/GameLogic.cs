// Stand-in for the ni engine library: the GameLogic singleton and its managers.
using System;
using System.Collections.Generic;
using ni.events;
using ni.game.based;
using ni.game.logic.features;
using ni.ui;
using ni.utils.str;
using UnityEngine;

namespace ni.game.logic
{
	public static class SystemStrings
	{
		public static readonly Str str_IsTutorialActive = Str.create("IsTutorialActive");
		public static readonly Str str_actorWork = Str.create("actorWork");
		public static readonly Str str_buyObject = Str.create("buyObject");
		public static readonly Str str_changeMeshAnimator = Str.create("changeMeshAnimator");
		public static readonly Str str_changeVariables = Str.create("changeVariables");
		public static readonly Str str_character = Str.create("character");
		public static readonly Str str_createObject = Str.create("createObject");
		public static readonly Str str_featuresMenu = Str.create("featuresMenu");
		public static readonly Str str_idle0 = Str.create("idle0");
		public static readonly Str str_idle1 = Str.create("idle1");
		public static readonly Str str_itemProduction = Str.create("itemProduction");
		public static readonly Str str_koLocaleKey = Str.create("ko");
		public static readonly Str str_lastLevelStars = Str.create("lastLevelStars");
		public static readonly Str str_lastLevelTime = Str.create("lastLevelTime");
		public static readonly Str str_lastMapEntered = Str.create("lastMapEntered");
		public static readonly Str str_owner = Str.create("owner");
		public static readonly Str str_ownerspawn = Str.create("ownerspawn");
		public static readonly Str str_queueForWork = Str.create("queueForWork");
		public static readonly Str str_resource = Str.create("resource");
		public static readonly Str str_returnedToBase = Str.create("returnedToBase");
		public static readonly Str str_run0 = Str.create("run0");
		public static readonly Str str_run1 = Str.create("run1");
		public static readonly Str str_runToWork = Str.create("runToWork");
		public static readonly Str str_spawn_character = Str.create("spawn_character");
		public static readonly Str str_spawn_item = Str.create("spawn_item");
		public static readonly Str str_tutorial = Str.create("tutorial");
		public static readonly Str str_work0 = Str.create("work0");
		public static readonly Str str_work1 = Str.create("work1");
		public static readonly Str str_workCompleted = Str.create("workCompleted");
		public static readonly Str str_worker = Str.create("worker");
	}

	public class GameLogic
	{
		public static GameLogic Instance = new GameLogic();

		public readonly EventManager eventManager = new EventManager();
		public readonly VariablesManager variablesManager = new VariablesManager();
		public readonly UserProfilesManager userProfilesManager = new UserProfilesManager();
		public readonly GameObjectDescriptorManager gameObjectDescriptorManager = new GameObjectDescriptorManager();
		public readonly ComponentsManager componentsManager = new ComponentsManager();
		public readonly SoundManager soundManager = new SoundManager();
		public readonly WindowManager windowManager = new WindowManager();
		public readonly LevelManager levelManager = new LevelManager();
		public readonly GlobalResourcesManager globalResourcesManager = new GlobalResourcesManager();
		public readonly DebugScreen debugScreen = new DebugScreen();
		public readonly Timer globalTimer = new Timer();
		public readonly Timer gameTimer = new Timer();
		public readonly Stage stage = new Stage();
		// the game is never torn down while the host runs it
		public bool isDestroying() { return false; }

		// one frame: timers, tweens and moving entities advance by the frame's time
		public void update(float seconds)
		{
			int milliseconds = (int)Math.Round(seconds * 1000);
			globalTimer.update(milliseconds);
			gameTimer.update(milliseconds);
			stage.getTImer().update(milliseconds);
			ni.ui.MF.animator.update(seconds);
			LevelObject level = LevelObject.getLevelObject();
			if (level != null) level.updateEntities(gameTimer.isPaused() ? 0 : seconds);
		}
	}

	public class Stage : BaseObject
	{
		private readonly Timer myTimer = new Timer();
		public Stage() { gameObject = new GameObject("Stage"); }
		public Timer getTImer() { return myTimer; }
	}

	public class SoundManager
	{
		public readonly List<string> played = new List<string>();
		public void playSound(string name) { play(name, false, 0); }

		public void play(string name, bool isLoop, int channel, bool isExclusive = false)
		{
			played.Add(name);
			Debug.Log("sound: " + name);
		}

		public void stopAmbient() { }
		public void stopMusic() { }
	}

	public class DebugScreen
	{
		public readonly List<Exception> exceptions = new List<Exception>();
		public void registerException(Exception e) { exceptions.Add(e); Debug.Log("exception: " + e.Message); }
	}

	public class GlobalResourcesManager
	{
		private readonly List<Str> myNames = new List<Str>();
		public Str cursorTexturesPath;

		public void readCursorTextures(Str path) { cursorTexturesPath = path; }

		public void initialize(int index, Str name, bool isShopAvailable, bool isEnabled)
		{
			while (myNames.Count <= index) myNames.Add(null);
			myNames[index] = name;
		}

		public int getGlobalResourceCount() { return myNames.Count; }
		public Str getNameOfResourceAtIndex(int index) { return myNames[index]; }
	}

	public class GameObjectDescriptor
	{
		private readonly Str myRole;
		private readonly Str myRoleType;
		public readonly FeaturesList myFeatures = new FeaturesList();

		public GameObjectDescriptor(Str role, Str roleType) { myRole = role; myRoleType = roleType; }
		public Str getRole() { return myRole; }
		public Str getRoleType() { return myRoleType; }

		public FeatureBase getFeature(Str name) { return myFeatures.getFeature(name); }
	}

	public delegate void BindHook(EntityObject entity);

	public class GameObjectDescriptorManager
	{
		public static BindHook bindHook;
		public static BindHook unbindHook;
		private readonly Dictionary<Str, Func<EntityObject>> myRoleFabrics = new Dictionary<Str, Func<EntityObject>>();
		private readonly Dictionary<Str, Action<EntityObject, Str>> myRoleTypeHandlers = new Dictionary<Str, Action<EntityObject, Str>>();
		private readonly Dictionary<Str, ni.game.logic.craft.CraftRecipe> myRecipes = new Dictionary<Str, ni.game.logic.craft.CraftRecipe>();
		private readonly List<EntityObject> myEntities = new List<EntityObject>();

		public void registerRoleFabric(Str role, Func<EntityObject> fabric) { myRoleFabrics[role] = fabric; }
		public Func<EntityObject> getRoleFabric(Str role) { Func<EntityObject> f; return myRoleFabrics.TryGetValue(role, out f) ? f : null; }
		public void registerRoleTypeHandler(Str roleType, Action<EntityObject, Str> handler) { myRoleTypeHandlers[roleType] = handler; }

		public ni.game.logic.craft.CraftRecipe getCraftRecipeByName(Str name)
		{
			ni.game.logic.craft.CraftRecipe recipe;
			if (!myRecipes.TryGetValue(name, out recipe))
			{
				recipe = new ni.game.logic.craft.CraftRecipe(name);
				myRecipes[name] = recipe;
			}
			return recipe;
		}

		public List<EntityObject> getEntities() { return myEntities; }

		public List<EntityObject> getEntitiesWithRole(Str role)
		{
			List<EntityObject> result = new List<EntityObject>();
			foreach (EntityObject e in myEntities) if (e.myIsValid && EntityUtils.getRole(e) == role) result.Add(e);
			return result;
		}

		public GameObjectDescriptor getGameObjectDescriptor(EntityObject entity) { return entity.myDescriptor; }

		// an entity of the role's descriptor, bound into the level
		public EntityObject createAndBindEntity(Str role, bool isBind)
		{
			Func<EntityObject> fabric = getRoleFabric(role);
			EntityObject entity = fabric != null ? fabric() : new EntityObject();
			entity.myDescriptor = new GameObjectDescriptor(role, entity.myDescriptor == null ? null : entity.myDescriptor.getRoleType());
			entity.get<HelperComponent>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<HelperComponent>());
			entity.get<EETransformData>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EETransformData>());
			ni.animation.mesh.MeshAnimator drawable = entity.get<EEMeshAnimator>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EEMeshAnimator>()).getDrawable();
			if (fabric == null) drawable.myName = role;
			if (isBind) bindEntity(entity, null, true);
			return entity;
		}

		public void bindEntity(EntityObject entity, object parent, bool isNotify)
		{
			if (myEntities.Contains(entity)) return;
			myEntities.Add(entity);
			Action<EntityObject, Str> handler;
			Str roleType = entity.myDescriptor == null ? null : entity.myDescriptor.getRoleType();
			if (roleType != null && myRoleTypeHandlers.TryGetValue(roleType, out handler)) handler(entity, entity.myDescriptor.getRole());
			bindHook?.Invoke(entity);
		}

		public void unbindAll()
		{
			foreach (EntityObject e in myEntities.ToArray()) { e.myIsValid = false; unbindHook?.Invoke(e); }
			myEntities.Clear();
		}

		public static void bindFeature(EntityObject entity, Str featureName, bool isBind)
		{
			FeatureBasedComponent features = entity.get<FeatureBasedComponent>();
			FeatureBase feature = features == null ? null : features.myFeatures.getFeature(featureName);
			if (feature != null && isBind) feature.doActions(entity);
		}
	}
}
