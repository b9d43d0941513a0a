// Stand-in for the ni engine library: entities, their components, dots and blackboard.
using System;
using System.Collections.Generic;
using ni.animation.mesh;
using ni.game.based;
using ni.game.logic.features;
using ni.game.spots;
using ni.utils;
using ni.utils.str;
using UnityEngine;

namespace ni.game.logic
{
	public class EntityComponent
	{
		private static int ourNextID;
		protected static int nextID() { return ++ourNextID; }
		public EntityObject myEntity;
	}

	public class EntityComponentTemplate
	{
		public readonly Type myType;
		public EntityComponentTemplate(Type type) { myType = type; }
	}

	public class ComponentsManager
	{
		public EntityComponentTemplate getEntityComponentTemplateByType<T>() where T : EntityComponent { return new EntityComponentTemplate(typeof(T)); }
	}

	public class EntityObject
	{
		private readonly List<EntityComponent> myComponents = new List<EntityComponent>();
		public readonly Dictionary<Str, object> myBlackboard = new Dictionary<Str, object>();
		public readonly CArray<Dot> myDots = new CArray<Dot>();
		public readonly Dictionary<Str, ni.ui.Tween> myTweens = new Dictionary<Str, ni.ui.Tween>();
		public GameObjectDescriptor myDescriptor;
		public bool myIsValid = true;
		public bool myIsVisible = true;
		public bool myClickActionsDisabled;
		public int myLayer;

		public T get<T>() where T : EntityComponent
		{
			foreach (EntityComponent c in myComponents) if (c is T t) return t;
			return null;
		}

		public T get<T>(int uniqueID) where T : EntityComponent { return get<T>(); }

		public T get<T>(EntityComponentTemplate template) where T : EntityComponent
		{
			T component = get<T>();
			if (component == null)
			{
				component = (T)Activator.CreateInstance(template.myType);
				add(component);
			}
			return component;
		}

		public void add(EntityComponent component)
		{
			component.myEntity = this;
			myComponents.Add(component);
		}
	}

	public class SpeedComponent : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		public Func<float> speedFunction = () => 1f;
	}

	public class UnitGoalComponent : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		public Func<float> myCurrentWorkTimeSlowCoefficient = () => 1f;
	}

	public class EEMeshAnimator : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		private MeshAnimator myDrawable;
		public MeshAnimator getDrawable()
		{
			if (myDrawable == null) myDrawable = BaseObject.createObject<MeshAnimator>();
			return myDrawable;
		}
		public void setDrawable(MeshAnimator drawable) { myDrawable = drawable; }
	}

	public class EETransformData : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		public float myxV2, myyV2, myzV2;
		public bool ean = true;
		private readonly Transform myTransform = new Transform();
		public Transform transform { get { myTransform.localPosition = get(); return myTransform; } }
		public EETransformData TransformDataComponent { get { return this; } }
		public Vector3 get() { return new Vector3(myxV2, myyV2, myzV2); }
		public void set(Vector3 v) { myxV2 = v.x; myyV2 = v.y; myzV2 = v.z; }
		public void set(float scaleX, float scaleY) { myTransform.localScale = new Vector3(scaleX, scaleY, 1); }
	}

	// moves the entity along its points at the speed of its SpeedComponent
	public class EEPathFollower : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		public List<Vector3> myPoints = new List<Vector3>();
		public bool myIsMoving;
		public Func<bool> myIsAtPlace;
		public Job onFinish;

		public void reset() { myPoints.Clear(); myIsMoving = false; }

		public void update(float seconds)
		{
			if (!myIsMoving) return;
			EETransformData data = myEntity.get<EETransformData>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EETransformData>());
			SpeedComponent speed = myEntity.get<SpeedComponent>();
			SendCharacterTargetSpeedComponent target = myEntity.get<SendCharacterTargetSpeedComponent>();
			float step = (target != null && target.mySpeedDelegate != null ? target.mySpeedDelegate() : speed != null ? speed.speedFunction() : 1f) * seconds;
			while (myPoints.Count > 0 && step > 0)
			{
				Vector3 p = myPoints[0];
				float dx = p.x - data.myxV2, dy = p.y - data.myyV2;
				float distance = (float)Math.Sqrt(dx * dx + dy * dy);
				if (distance <= step)
				{
					data.myxV2 = p.x; data.myyV2 = p.y; data.myzV2 = p.z;
					myPoints.RemoveAt(0);
					step -= distance;
				}
				else
				{
					data.myxV2 += dx / distance * step; data.myyV2 += dy / distance * step;
					step = 0;
				}
			}
			if (myPoints.Count == 0 || (myIsAtPlace != null && myIsAtPlace()))
			{
				myIsMoving = false;
				myPoints.Clear();
				Debug.Log("entity " + EntityUtils.getRole(myEntity) + ": at (" + data.myxV2 + ", " + data.myyV2 + ")");
				Job finish = onFinish;
				finish?.Invoke();
			}
		}
	}

	public delegate float SendCharacterTargetSpeedDelegate();

	public class SendCharacterTargetSpeedComponent : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		public SendCharacterTargetSpeedDelegate mySpeedDelegate;
	}

	public class CrossComponent : EntityComponent
	{
		public Str myName;
		public Str getName() { return myName; }
	}

	public class EELiftCableRenderer : EntityComponent
	{
		private MeshAnimator myDrawable;
		public MeshAnimator getDrawable() { if (myDrawable == null) myDrawable = BaseObject.createObject<MeshAnimator>(); return myDrawable; }
	}

	public class EEHighlightRenderer : EntityComponent
	{
		public bool myStencil;
		public void ResetStencil() { myStencil = false; }
		public void SetEntStencil(bool value) { myStencil = value; }
	}

	public class EETintColor : EntityComponent
	{
		public bool myIsEnabled;
	}

	public class EEWaterRenderer : EntityComponent
	{
		public RendererHolder drawable;
	}

	public class HelperComponent : EntityComponent
	{
		public List<Str> myHelperRoles = new List<Str>();

		public static List<EntityObject> getHelpers(Str helperRole)
		{
			List<EntityObject> result = new List<EntityObject>();
			foreach (EntityObject e in GameLogic.Instance.gameObjectDescriptorManager.getEntities())
			{
				HelperComponent h = e.get<HelperComponent>();
				if (h != null && h.myHelperRoles.Contains(helperRole)) result.Add(e);
			}
			return result;
		}
	}

	public class FeatureBasedComponent : EntityComponent
	{
		public FeaturesList myFeatures = new FeaturesList();
	}

	public class FeaturesList : List<FeatureBase>
	{
		public FeatureBase getFeature(Str name)
		{
			foreach (FeatureBase f in this) if (f.getName() == name) return f;
			return null;
		}
	}

	public class TargetInfoComponent : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		public GameObjectDescriptor myDescriptor;
	}

	// the queue event that handed this worker its item
	public class QueueEventComponent : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		public ni.game.logic.workqueue.AddEntityToQueueEvent myQueueEvent;
	}

	public static class EntityUtils
	{
		public static bool isClickActionsDisabled(EntityObject entity) { return entity.myClickActionsDisabled; }
		public static void disableClickActions(EntityObject entity) { entity.myClickActionsDisabled = true; }
		public static void enableClickActions(EntityObject entity) { entity.myClickActionsDisabled = false; }
		public static bool isEntityValid(EntityObject entity) { return entity != null && entity.myIsValid; }
		public static void showEntity(bool isShow, EntityObject entity) { entity.myIsVisible = isShow; }
		public static GameObjectDescriptor getGameObjectDescriptor(EntityObject entity) { return entity.myDescriptor; }
		public static Str getRole(EntityObject entity) { return entity.myDescriptor == null ? Str.Empty : entity.myDescriptor.getRole(); }

		public static Str getMeshAnimatorName(EntityObject entity)
		{
			EEMeshAnimator animator = entity.get<EEMeshAnimator>();
			return animator == null || animator.getDrawable().myName == null ? Str.Empty : animator.getDrawable().myName;
		}

		public static void setBlackboardValue(EntityObject entity, Str key, object value)
		{
			entity.myBlackboard[key] = value;
			Debug.Log("entity " + getRole(entity) + ": blackboard " + key + " = " + (value is EntityObject e ? getRole(e).String : value));
		}
		public static object getObjectFromBlackboard(EntityObject entity, Str key) { object value; return key != null && entity.myBlackboard.TryGetValue(key, out value) ? value : null; }
		public static void removeBlackboardEntry(EntityObject entity, Str key)
		{
			if (key != null && entity.myBlackboard.Remove(key)) Debug.Log("entity " + getRole(entity) + ": blackboard " + key + " removed");
		}

		public static ni.ui.Tween getTweenFromTweenComponent(EntityObject entity, Str name) { ni.ui.Tween t; return entity.myTweens.TryGetValue(name, out t) ? t : null; }
		public static void addTweenToTweenComponent(EntityObject entity, Str name, ni.ui.Tween tween, bool isReplace) { entity.myTweens[name] = tween; }

		public static CArray<Dot> getDots(EntityObject entity) { return entity.myDots; }

		public static Dot getDot(EntityObject entity, Str name)
		{
			foreach (Dot d in entity.myDots) if (d.myData == name) return d;
			return null;
		}

		public static Vector3 getDotPositionAtEntity(EntityObject entity, Dot dot)
		{
			EETransformData data = entity.get<EETransformData>();
			Vector3 origin = data == null ? Vector3.zero : data.get();
			return dot == null ? origin : new Vector3(origin.x + dot.myPosition.x, origin.y + dot.myPosition.y, origin.z);
		}

		public static Vector3 getDotPositionAtEntity(EntityObject entity, Str name) { return getDotPositionAtEntity(entity, getDot(entity, name)); }

		public static void rotateEntityToPoint(EntityObject entity, Vector2 point)
		{
			EETransformData data = entity.get<EETransformData>();
			if (data != null) data.transform.localScale = new Vector3(point.x < data.myxV2 ? -1 : 1, 1, 1);
		}
	}
}

namespace ni.game.spots
{
	public class Dot
	{
		public Str myData;
		public Vector3 myPosition;
	}
}
