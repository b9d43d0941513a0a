// Stand-in for the ni engine library: actions, features, the work queue, units, AI trees and
// the gameplay events. Actions are loaded from level data through ActionFabric and run in order.
using System;
using System.Collections.Generic;
using ni.events;
using ni.game.logic;
using ni.game.logic.actions;
using ni.game.logic.features;
using ni.serialization;
using ni.utils;
using ni.utils.calc;
using ni.utils.str;
using UnityEngine;

namespace ni.game.logic.actions
{
	public abstract class ActionBase
	{
		protected Str myType;
		private readonly List<Pair<Str, float>> myConditions = new List<Pair<Str, float>>();

		// "conditions": [{"var": "name", "value": n}]: met while each variable is at least its value
		public virtual void loadFromJson(JsonSerializer json)
		{
			myType = json.getStr("type");
			JsonSerializer.Array conditions = json.getArray("conditions");
			if (conditions == null) return;
			for (int i = 0; i < conditions.size(); i++)
			{
				JsonSerializer c = conditions.getItem(i);
				myConditions.Add(new Pair<Str, float>(c.getStr("var"), c.getFloat("value", 1)));
			}
		}

		public abstract ActionBase createInstance();
		public virtual void process(FeatureBase feature, EntityObject entity, Job complete) { }
		public Str getType() { return myType; }

		public bool checkAllConditions(EntityObject entity)
		{
			foreach (Pair<Str, float> c in myConditions)
			{
				if (GameLogic.Instance.variablesManager.getVariable(c.first).getValue() < c.second) return false;
			}
			return true;
		}

		// runs the actions one after another, each when the one before completes
		public static void processAllActions(FeatureBase feature, List<ActionBase> actions, EntityObject entity, Job complete)
		{
			processFrom(feature, actions, 0, entity, complete);
		}

		private static void processFrom(FeatureBase feature, List<ActionBase> actions, int index, EntityObject entity, Job complete)
		{
			if (index >= actions.Count) { complete?.Invoke(); return; }
			actions[index].process(feature, entity, () => processFrom(feature, actions, index + 1, entity, complete));
		}
	}

	public static class ActionFabric
	{
		private static readonly Dictionary<Str, ActionBase> ourActions = new Dictionary<Str, ActionBase> { { SystemStrings.str_changeVariables, new ChangeVariablesAction() }, { SystemStrings.str_queueForWork, new QueueForWorkAction() }, { Str.create("addLabel"), new AddLabelAction() }, { SystemStrings.str_createObject, new CreateObjectAction() } };

		public static void registerAction(Str name, ActionBase prototype) { ourActions[name] = prototype; }
		public static bool isRegistered(Str name) { return ourActions.ContainsKey(name); }

		public static ActionBase loadFromJson(JsonSerializer json)
		{
			ActionBase prototype;
			Str type = json.getStr("type");
			if (type == null || !ourActions.TryGetValue(type, out prototype)) throw new InvalidOperationException("unknown action " + type);
			ActionBase action = prototype.createInstance();
			action.loadFromJson(json);
			return action;
		}
	}

	// {"type": "changeVariables", "variables": {"name": amount}}: adds each amount to its variable
	public class ChangeVariablesAction : ActionBase
	{
		public List<CalcVarBase> myVariables = new List<CalcVarBase>();
		public List<CalcVarBase> getVariables() { return myVariables; }
		public override ActionBase createInstance() { return new ChangeVariablesAction(); }

		public override void loadFromJson(JsonSerializer json)
		{
			base.loadFromJson(json);
			JsonSerializer variables = json.getObject("variables");
			if (variables != null) foreach (string name in variables.keys()) myVariables.Add(new CalcVarBase(Str.create(name), variables.getFloat(name, 0)));
		}

		public override void process(FeatureBase feature, EntityObject entity, Job complete)
		{
			if (checkAllConditions(entity))
			{
				foreach (CalcVarBase v in myVariables) GameLogic.Instance.variablesManager.getVariable(v.getName()).inc(v.getValue());
			}
			complete();
		}
	}

	// {"type": "addLabel", "label": "..."}: the entity gets the label as a helper role
	public class AddLabelAction : ActionBase
	{
		private Str myLabel;
		public override ActionBase createInstance() { return new AddLabelAction(); }

		public override void loadFromJson(JsonSerializer json)
		{
			base.loadFromJson(json);
			myLabel = json.getStr("label");
		}

		public override void process(FeatureBase feature, EntityObject entity, Job complete)
		{
			entity.get<HelperComponent>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<HelperComponent>()).myHelperRoles.Add(myLabel);
			GameLogic.Instance.eventManager.fireEvent(new AddLabelActionEvent(myLabel, entity));
			complete();
		}
	}

	// {"type": "createObject", "object": "role", "dot": "..."}: an entity of the role is made at the dot
	public class CreateObjectAction : ActionBase
	{
		private Str myObject;

		public override void process(FeatureBase feature, EntityObject entity, Job complete)
		{
			EntityObject created = GameLogic.Instance.gameObjectDescriptorManager.createAndBindEntity(myObject, false);
			ni.game.units.UnitsManager.placeEntityAtDot(created, myDot, entity, false);
			GameLogic.Instance.gameObjectDescriptorManager.bindEntity(created, null, true);
			GameLogic.Instance.eventManager.fireEvent(new SpawnEntityEvent(created));
			complete();
		}
		private Str myDot;

		public override void loadFromJson(JsonSerializer json)
		{
			base.loadFromJson(json);
			myDot = json.getStr("dot");
			myObject = json.getStr("object");
		}

		public Str getDot() { return myDot; }
		public override ActionBase createInstance() { return new CreateObjectAction(); }
	}

	// {"type": "queueForWork", "role": "worker", "feature": "work", "workTime": 1000}: a worker of the role takes the item
	public class QueueForWorkAction : ActionBase
	{
		private Str myRole;
		private Str myWorkerFeature;
		private int myWorkTime;

		public override ActionBase createInstance() { return new QueueForWorkAction(); }

		public override void loadFromJson(JsonSerializer json)
		{
			base.loadFromJson(json);
			myRole = json.getStr("role", SystemStrings.str_worker);
			myWorkerFeature = json.getStr("feature");
			myWorkTime = json.getInt("workTime", 0);
		}

		public override void process(FeatureBase feature, EntityObject entity, Job complete)
		{
			if (checkAllConditions(entity))
			{
				GameLogic.Instance.eventManager.fireEvent(new CheckMarkEvent { isAdded = true });
				ni.game.logic.workqueue.UnitWorkQueue.handOver(myRole, entity, myWorkerFeature, myWorkTime);
			}
			complete();
		}
	}
}

namespace ni.game.logic.features
{
	public class FeatureBase
	{
		public static Func<EntityObject, FeatureBase, bool, bool> myClickConditionHook;
		protected Str myName;
		public readonly CArray<ActionBase> myActions = new CArray<ActionBase>();

		public Str getName() { return myName; }

		// {"name": "...", "click": true, "actions": [...]}: a feature named click, or marked so, runs when its entity is clicked
		public virtual void loadFromJson(JsonSerializer json)
		{
			myName = json.getStr("name");
			myIsClick = json.getBool("click", myName == Str.create("click"));
			JsonSerializer.Array actions = json.getArray("actions");
			if (actions == null) return;
			for (int i = 0; i < actions.size(); i++) myActions.add(ActionFabric.loadFromJson(actions.getItem(i)));
		}

		public ActionBase getActionByType(Str type)
		{
			foreach (ActionBase a in myActions) if (a.getType() == type) return a;
			return null;
		}

		public List<ActionBase> getActionsByType(Str type) { return myActions.FindAll(a => a.getType() == type); }

		public void doActions(EntityObject entity) { ActionBase.processAllActions(this, myActions, entity, () => { }); }

		public bool myIsClick;

		// a click: the actions run when the click hook allows them, given whether their conditions are met
		public bool click(EntityObject entity)
		{
			bool conditionsMet = myActions.TrueForAll(a => a.checkAllConditions(entity));
			bool allowed = myClickConditionHook == null ? conditionsMet : myClickConditionHook(entity, this, conditionsMet);
			if (allowed)
			{
				GameLogic.Instance.eventManager.fireEvent(new DoActionsEvent(this, entity));
				doActions(entity);
			}
			return allowed;
		}
	}

	public static class FeatureFabric
	{
		private static readonly Dictionary<Str, Func<FeatureBase>> ourFabrics = new Dictionary<Str, Func<FeatureBase>> { { Str.create("workerBase"), () => new WorkerBaseFeature() }, { SystemStrings.str_actorWork, () => new ActorWorkFeature() }, { SystemStrings.str_featuresMenu, () => new FeaturesMenuFeature() } };
		public static void registerFeatureFabric(Str name, Func<FeatureBase> fabric) { ourFabrics[name] = fabric; }
		public static bool isRegistered(Str name) { return ourFabrics.ContainsKey(name); }

		public static FeatureBase create(JsonSerializer json)
		{
			Func<FeatureBase> fabric;
			FeatureBase feature = ourFabrics.TryGetValue(json.getStr("name") ?? Str.Empty, out fabric) ? fabric() : new FeatureBase();
			feature.loadFromJson(json);
			return feature;
		}
	}

	// {"name": "workerBase", "role": "worker"}: the entity is the base of that role's workers
	public class WorkerBaseFeature : FeatureBase
	{
		public EntityObject myWorkerBaseEntity;
		public Str myRole;

		public override void loadFromJson(JsonSerializer json)
		{
			base.loadFromJson(json);
			myRole = json.getStr("role", SystemStrings.str_worker);
		}

		public static object findPathTo(EntityObject entity, out WorkerBaseFeature baseFeature, Str role) { baseFeature = null; return null; }
		public static void showImpassablePath(object path, WorkerBaseFeature baseFeature) { }

		public static bool atPlace(EntityObject entity, EEPathFollower follower, EntityObject target, bool isFinal)
		{
			return follower.myPoints.Count == 0;
		}
	}

	public class ActorWorkFeature : FeatureBase
	{
		public FeatureBase getReturnedToBaseFeature() { return null; }
		public ActionBase getActionBeforeWorkTargetByType(Str type) { return getActionByType(type); }
	}

	public class FeaturesMenuFeature : FeatureBase
	{
		public CArray<FeatureBase> getFeaturesInMenu() { return new CArray<FeatureBase>(); }
	}
}

namespace ni.game.logic
{
	public class DoActionsEvent : AbstractEvent
	{
		public readonly FeatureBase feature;
		public readonly EntityObject entity;
		public DoActionsEvent(FeatureBase f, EntityObject e) { feature = f; entity = e; }
	}

	public class CantDoActionsEvent : AbstractEvent { }
	public class TriggerEvent : AbstractEvent { }
	public class HouseBuildReadyEvent : AbstractEvent { }
	public class BoosterAvailableEvent : AbstractEvent { }
	public class ChangePlayerEvent : AbstractEvent { }

	public class TriggerCompletedEvent : AbstractEvent
	{
		public readonly string TRIGGER_ACTION;
		public readonly object myParameter;
		public TriggerCompletedEvent(string action, object parameter) { TRIGGER_ACTION = action; myParameter = parameter; }
	}

	public class BoosterEvent : AbstractEvent
	{
		public readonly Str boosterName;
		public readonly bool isStarted;
		public BoosterEvent(Str name, bool started, bool isAuto) { boosterName = name; isStarted = started; }
	}

	public class CheckMarkEvent : AbstractEvent
	{
		public bool isAdded;
		public bool isCanceled;
	}

	public class AddLabelActionEvent : AbstractEvent
	{
		public readonly Str label;
		public readonly EntityObject entity;
		public AddLabelActionEvent(Str l, EntityObject e) { label = l; entity = e; }
	}

	public class SpawnEntityEvent : AbstractEvent
	{
		public readonly EntityObject entity;
		public SpawnEntityEvent(EntityObject e) { entity = e; }
	}

	public class SendCharacterActionEvent : AbstractEvent
	{
		public object myEntity;
		public EntityObject myTarget;
	}

	public class SendCharacterToBaseEvent : AbstractEvent
	{
		public EntityObject myEntity;
		public EntityObject myTarget;
	}

	public class WorkerBaseFeatureEvent : AbstractEvent
	{
		public EntityObject myWorker;
		public WorkerBaseFeature myWorkerBaseFeature;
	}

	public class CraftRecipeOpenEvent : AbstractEvent
	{
		public readonly string myRecipeName;
		public CraftRecipeOpenEvent(string name) { myRecipeName = name; }
	}

	public class CraftCompletedEvent : AbstractEvent
	{
		public List<string> myPartNames = new List<string>();
		public Str myResultName;
	}

	// the balance of the roles, Config/gameplayCoefficients: {"characterSpeed": {role: k}, "characterWorkTime": {...}, "targetWorkTime": {...}}; 1 where unset
	public static class GameplayCoefficientsManager
	{
		private static JsonSerializer ourCoefficients;

		private static float get(string table, Str role)
		{
			if (ourCoefficients == null) ourCoefficients = JsonSerializer.createFromTextFile(Str.create("Config/gameplayCoefficients"), true);
			JsonSerializer values = ourCoefficients.getObject(table);
			return values == null || role == null ? 1f : values.getFloat(role.String, 1f);
		}

		public static float getCharacterSpeedCoefficient(Str role) { return get("characterSpeed", role); }
		public static float getCharacterWorkTimeCoefficient(Str role) { return get("characterWorkTime", role); }
		public static float getTargetWorkTimeCoefficient(Str role) { return get("targetWorkTime", role); }
	}
}

namespace ni.game.logic.craft
{
	public class CraftRecipe
	{
		public readonly Str myName;
		private bool myIsOpenByUser;
		public CraftRecipe(Str name) { myName = name; }
		public void setIsOpenByUser(bool isOpen) { myIsOpenByUser = isOpen; }
		public bool isOpenByUser() { return myIsOpenByUser; }
	}
}

namespace ni.game.gameresources.events
{
	public class ResourceProducedEvent : AbstractEvent
	{
		public Str RESOURCE_NAME;
		public int AMOUNT;
	}

	public class ResourceSetEvent : AbstractEvent
	{
		public Str RESOURCE_NAME;
		public int AMOUNT;
	}

	public class ResourcesAddedEvent : AbstractEvent
	{
		public readonly List<CalcVarBase> myResources;
		public readonly Vector3 myPosition;
		public ResourcesAddedEvent(List<CalcVarBase> resources, Vector3 position) { myResources = resources; myPosition = position; }
	}
}

namespace ni.game.logic.workqueue
{
	public class AddEntityToQueueEvent : AbstractEvent
	{
		public EntityObject myEntity;
	}

	public class FinishWorkOnItemEvent : AbstractEvent
	{
		public EntityObject myEntity;
		public EntityObject myWorker;
	}

	public static class UnitWorkQueue
	{
		private static readonly Dictionary<Str, int> ourWorkers = new Dictionary<Str, int>();
		private static readonly Dictionary<Str, List<WorkerBaseFeature>> ourBases = new Dictionary<Str, List<WorkerBaseFeature>>();
		private static readonly List<EntityObject> ourBusy = new List<EntityObject>();

		public static void reset() { ourWorkers.Clear(); ourBases.Clear(); ourBusy.Clear(); }

		public static void registerWorkersAmount(Str role, int amount) { ourWorkers[role] = getWorkersAtBaseCount(role) + amount; }
		public static void unRegisterWorkersAmount(Str role, int amount) { ourWorkers[role] = getWorkersAtBaseCount(role) - amount; }
		public static int getWorkersAtBaseCount(Str role) { int n; return ourWorkers.TryGetValue(role, out n) ? n : 0; }
		public static void busyWorker(Str role, EntityObject worker) { ourBusy.Add(worker); }

		public static void tryCancelWorkOnItem(EntityObject item)
		{
			GameLogic.Instance.eventManager.fireEvent(new CheckMarkEvent { isCanceled = true });
		}

		private static EntityObject takeWorker(Str role)
		{
			foreach (EntityObject e in GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(role)) if (!ourBusy.Contains(e)) return e;
			if (getWorkersAtBaseCount(role) <= 0 || GameLogic.Instance.gameObjectDescriptorManager.getRoleFabric(role) == null) return null;
			EntityObject worker = GameLogic.Instance.gameObjectDescriptorManager.createAndBindEntity(role, true);
			List<WorkerBaseFeature> bases = getWorkerBases(role);
			if (bases != null && bases[0].myWorkerBaseEntity != null) ni.game.units.UnitsManager.placeEntityAtDot(worker, null, bases[0].myWorkerBaseEntity, false);
			return worker;
		}

		// the item goes to a free worker of the role: the worker's feature, or its run to the item; then the work, then back to its base
		public static void handOver(Str role, EntityObject item, Str workerFeatureName, int workTime)
		{
			EntityObject worker = takeWorker(role);
			if (worker == null) return;
			ourBusy.Add(worker);
			EventManager events = GameLogic.Instance.eventManager;
			AddEntityToQueueEvent queueEvent = new AddEntityToQueueEvent { myEntity = item };
			worker.get<QueueEventComponent>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<QueueEventComponent>()).myQueueEvent = queueEvent;
			events.fireEvent(queueEvent);
			events.fireEvent(new ni.game.logic.workqueue.events.WorkerSentEvent { myWorkerRole = role });
			FeatureBasedComponent features = worker.get<FeatureBasedComponent>();
			FeatureBase workerFeature = features == null || workerFeatureName == null ? null : features.myFeatures.getFeature(workerFeatureName);
			if (workerFeature != null)
			{
				ActionBase.processAllActions(workerFeature, workerFeature.myActions, worker, () => work(role, worker, item, workTime));
				return;
			}
			ni.game.units.UnitsManager.sendCharacterToFollowTarget(worker, item, null);
			events.fireEvent(new ni.game.logic.workqueue.events.WorkerRunningToEntity { myActorRole = role, myWorker = worker, myTarget = item });
			events.fireEvent(new SendCharacterActionEvent { myEntity = worker, myTarget = item });
			whenArrived(worker, () => work(role, worker, item, workTime));
		}

		private static void work(Str role, EntityObject worker, EntityObject item, int workTime)
		{
			UnitGoalComponent goal = worker.get<UnitGoalComponent>();
			float coefficient = ni.game.based.BaseBootManager.Instance.getWorkTimeCoeff(item) * (goal == null ? 1 : goal.myCurrentWorkTimeSlowCoefficient());
			GameLogic.Instance.gameTimer.CallDelayed((int)(workTime * coefficient), () =>
			{
				GameLogic.Instance.eventManager.fireEvent(new FinishWorkOnItemEvent { myEntity = item, myWorker = worker });
				if (item.myDescriptor != null && item.myDescriptor.getRoleType() == Str.create("building")) GameLogic.Instance.eventManager.fireEvent(new HouseBuildReadyEvent());
				GameObjectDescriptorManager.bindFeature(item, SystemStrings.str_workCompleted, true);
				returnToBase(role, worker, item);
			}, "WorkOnItemJob");
		}

		private static void returnToBase(Str role, EntityObject worker, EntityObject item)
		{
			List<WorkerBaseFeature> bases = getWorkerBases(role);
			WorkerBaseFeatureEvent baseEvent = new WorkerBaseFeatureEvent { myWorker = worker, myWorkerBaseFeature = bases == null ? null : bases[0] };
			GameLogic.Instance.eventManager.fireEvent(baseEvent);
			EntityObject baseEntity = baseEvent.myWorkerBaseFeature == null ? null : baseEvent.myWorkerBaseFeature.myWorkerBaseEntity;
			Job parked = () =>
			{
				GameLogic.Instance.eventManager.fireEvent(new ni.game.logic.workqueue.events.WorkerParkedEvent { myWorkerRole = role });
				GameObjectDescriptorManager.bindFeature(item, SystemStrings.str_returnedToBase, true);
				ourBusy.Remove(worker);
				GameLogic.Instance.eventManager.fireEvent(new ni.game.logic.workqueue.events.WorkerFreeEvent { ROLE = role, myWorker = worker });
			};
			if (baseEntity == null) { parked(); return; }
			ni.game.units.UnitsManager.sendCharacterToFollowTarget(worker, baseEntity, null);
			GameLogic.Instance.eventManager.fireEvent(new SendCharacterToBaseEvent { myEntity = worker, myTarget = baseEntity });
			whenArrived(worker, parked);
		}

		// once the worker stands at its place and nothing holds its speed at 0 (a landing, a take-off)
		private static void whenArrived(EntityObject worker, Job then)
		{
			EEPathFollower follower = worker.get<EEPathFollower>();
			SendCharacterTargetSpeedComponent speed = worker.get<SendCharacterTargetSpeedComponent>();
			Job check = null;
			check = () =>
			{
				if (follower.myIsMoving || (speed != null && speed.mySpeedDelegate != null && speed.mySpeedDelegate() == 0)) return;
				GameLogic.Instance.gameTimer.kill(check);
				then();
			};
			GameLogic.Instance.gameTimer.CallDelayed(20, check, "WaitForArrivalJob", true);
		}

		public static List<WorkerBaseFeature> getWorkerBases(Str role) { List<WorkerBaseFeature> l; return ourBases.TryGetValue(role, out l) ? l : null; }

		public static void addWorkerBase(Str role, WorkerBaseFeature feature)
		{
			if (!ourBases.ContainsKey(role)) ourBases[role] = new List<WorkerBaseFeature>();
			ourBases[role].Add(feature);
		}
	}
}

namespace ni.game.logic.workqueue.events
{
	public class WorkerFreeEvent : AbstractEvent
	{
		public Str ROLE;
		public EntityObject myWorker;
	}

	public class WorkerSentEvent : AbstractEvent
	{
		public Str myWorkerRole;
	}

	public class WorkerParkedEvent : AbstractEvent
	{
		public Str myWorkerRole;
	}

	public class WorkerRunningToEntity : AbstractEvent
	{
		public Str myActorRole;
		public EntityObject myWorker;
		public EntityObject myTarget;
	}

	public class WorkersAmountAtBaseChangedEvent : AbstractEvent
	{
		public readonly Str myRole;
		public readonly int myAmount;
		public WorkersAmountAtBaseChangedEvent(Str role, int amount) { myRole = role; myAmount = amount; }
	}
}

namespace ni.ai.b3
{
	public class BTree
	{
		public readonly Str myName;
		public BTree(Str name) { myName = name; }
	}

	public class BrainComponent : EntityComponent
	{
		public BTree myTree;
		public BTree myTask;
	}

	public static class AIEngine
	{
		private static readonly Dictionary<Str, BTree> ourTrees = new Dictionary<Str, BTree>();

		public static BTree getBTree(Str name)
		{
			BTree tree;
			if (!ourTrees.TryGetValue(name, out tree)) { tree = new BTree(name); ourTrees[name] = tree; }
			return tree;
		}
	}
}

namespace ni.game.units
{
	using ni.ai.b3;
	using ni.game.spots;

	public static class UnitsManager
	{
		private static BrainComponent brain(EntityObject entity)
		{
			return entity.get<BrainComponent>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<BrainComponent>());
		}

		public static void insertBrain(EntityObject entity, BTree tree) { brain(entity).myTree = tree; }

		public static void setTaskToBrain(EntityObject entity, BTree tree)
		{
			brain(entity).myTask = tree;
			Debug.Log("entity " + EntityUtils.getRole(entity) + ": brain task " + tree.myName);
		}

		// the character runs to the dot of the target
		public static void sendCharacterToFollowTarget(EntityObject entity, EntityObject target, Str dot)
		{
			EEPathFollower follower = entity.get<EEPathFollower>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EEPathFollower>());
			follower.reset();
			follower.myIsMoving = true;
			follower.myPoints.Add(EntityUtils.getDotPositionAtEntity(target, dot));
		}

		public static void placeEntityAtDot(EntityObject entity, Str dot, EntityObject target, bool isBind, float dx = 0, float dy = 0, float dz = 0)
		{
			Vector3 p = EntityUtils.getDotPositionAtEntity(target, dot);
			entity.get<EETransformData>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EETransformData>()).set(new Vector3(p.x + dx, p.y + dy, p.z + dz));
		}
	}

	public static class SendCharacter
	{
		public static EntityObject getEntityWithShortestPath(EntityObject from, List<EntityObject> targets)
		{
			EntityObject best = null;
			float bestDistance = float.MaxValue;
			Vector3 a = EntityUtils.getDotPositionAtEntity(from, (Dot)null);
			foreach (EntityObject t in targets)
			{
				Vector3 b = EntityUtils.getDotPositionAtEntity(t, (Dot)null);
				float d = (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y);
				if (d < bestDistance) { bestDistance = d; best = t; }
			}
			return best;
		}
	}
}

namespace ni.game.spots
{
	public static class SpotNode
	{
		public static readonly AbstractEvent mySpotUnblocked = new SpotUnblockedEvent();
	}

	public class SpotUnblockedEvent : AbstractEvent { }
}
