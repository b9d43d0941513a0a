// Stand-in for the ni engine library: scene objects, text, meshes and renderers.
// Nothing is drawn: objects keep their state (active, position, text, mesh) for the game to read.
using System;
using System.Collections.Generic;
using ni.events;
using ni.game.logic;
using ni.ui;
using ni.utils.str;
using UnityEngine;

namespace ni.game.based
{
	public delegate void HookHandler();

	public class RendererHolder
	{
		public float alpha = 1;
		public Vector4 hsba;
		public int StencilMask;
		public int StencilComp;
		public readonly List<string> materials = new List<string>();
		public void allocMaterial(string name, Str shader) { materials.Add(name); }
		public void setHSBA(Vector4 value) { hsba = value; }
		public void setAlpha(float value) { alpha = value; }
		public void updateShader() { }
	}

	public class BaseObject : MonoBehaviour, IWindowControl
	{
		private readonly List<HookHandler> myDestroyHandlers = new List<HookHandler>();
		private readonly List<IListenerHolder> myListeners = new List<IListenerHolder>();
		private bool myIsActive = true;
		private bool myIsDestroyed;
		public RendererHolder rendererHolder;
		public EntityObject myEntity;

		public static T createObject<T>(BaseObject parent = null, bool isActive = true) where T : BaseObject, new()
		{
			GameObject gameObject = new GameObject(typeof(T).Name);
			T obj = gameObject.AddComponent<T>();
			obj.name = typeof(T).Name;
			obj.myIsActive = isActive;
			if (parent != null) parent.addChild(obj);
			obj.onObjectCreated();
			return obj;
		}

		protected virtual void onObjectCreated() { }

		public void initializeRendererHolder() { if (rendererHolder == null) rendererHolder = new RendererHolder(); }

		public virtual void setActive(bool isActive) { myIsActive = isActive; }
		public bool isActive() { return myIsActive && !myIsDestroyed; }
		public bool isDestroyed() { return myIsDestroyed; }

		public void addChild(BaseObject child) { child.transform.parent = transform; }

		public void addChild(BaseObject child, Vector3 position)
		{
			addChild(child);
			child.transform.localPosition = position;
		}

		public IEnumerable<BaseObject> getChildren()
		{
			foreach (Transform t in transform.children.ToArray())
			{
				BaseObject child = t.gameObject == null ? null : t.gameObject.GetComponent<BaseObject>();
				if (child != null) yield return child;
			}
		}

		public T getChildByName<T>(string childName) where T : class
		{
			foreach (BaseObject child in getChildren())
			{
				if (child.name == childName && child is T found) return found;
				T deeper = child.getChildByName<T>(childName);
				if (deeper != null) return deeper;
			}
			return null;
		}

		public void setText(string childName, string text) { getChildByName<ni.game.based.text.TextObjectTMP>(childName)?.setText(text); }
		public void setTextAsIs(string childName, string text) { getChildByName<ni.game.based.text.TextObjectTMP>(childName)?.setTextAsIs(text); }

		public IListenerHolder listenEvents<T>(Action<T> action) where T : AbstractEvent
		{
			IListenerHolder holder = GameLogic.Instance.eventManager.registerListener(action);
			myListeners.Add(holder);
			return holder;
		}

		public void addDestroyHandler(HookHandler handler, object owner = null) { myDestroyHandlers.Add(handler); }

		public virtual void destroy()
		{
			if (myIsDestroyed) return;
			myIsDestroyed = true;
			foreach (IListenerHolder holder in myListeners) holder.unlisten();
			foreach (HookHandler handler in myDestroyHandlers.ToArray()) handler();
			foreach (BaseObject child in new List<BaseObject>(getChildren())) child.destroy();
			transform.parent = null;
		}

		public EntityObject getEntity()
		{
			if (myEntity == null) myEntity = new EntityObject();
			return myEntity;
		}
	}

	public class DisplayObject : BaseObject
	{
	}

	public class PrefabObject : BaseObject
	{
		private GameObject myInstance;
		public void setFromResource(Str path)
		{
			myInstance = new GameObject(path.String);
			myInstance.AddComponent<ParticleSystem>();
		}
		public GameObject getPrefabInstance() { return myInstance; }
	}

	public class MeshAnimatorObject : BaseObject
	{
		public ni.animation.mesh.MeshAnimator myMeshAnimator;
		public Str myMesh;

		protected override void onObjectCreated()
		{
			myMeshAnimator = createObject<ni.animation.mesh.MeshAnimator>(this);
			initializeRendererHolder();
		}

		public void setMesh(Str mesh) { myMesh = mesh; myMeshAnimator.myName = mesh; }
		public Vector3 getAABBSize() { return new Vector3(1, 1, 0); }
		public Vector3 getBoundsSize() { return new Vector3(1, 1, 0); }
	}

	public static class VectorExtensions
	{
		public static Vector3 withY(this Vector3 v, float y) { return new Vector3(v.x, y, v.z); }
	}
}

namespace ni.game.based.text
{
	using ni.game.based;

	public enum NITextAlignmentOptions { Left, Center, Right }

	public class TextObjectTMP : BaseObject
	{
		private string myText = "";
		public int myFitToWidth;
		public Str myFontStyle;
		public string myAlignment = "Left";
		private readonly RectTransform myRectTransform = new RectTransform();

		// %key% is looked up in the localization; other text stays as it is
		public void setText(string text) { setTextAsIs(ni.game.based.L.localization.getText(text ?? "")); }
		public new void setText(string text, string extra) { setText(text); }
		// a text that changes in a shown window is written to the console
		public void setTextAsIs(string text)
		{
			if (myText == (text ?? "")) return;
			myText = text ?? "";
			ni.ui.UIWindowBaseObject window = null;
			for (Transform t = transform; t != null && window == null; t = t.parent) window = t.gameObject == null ? null : t.gameObject.GetComponent<ni.ui.UIWindowBaseObject>();
			if (window != null && window.isActive() && isActive()) Debug.Log("window text: " + window.name + " | " + name + ": " + myText);
		}
		public string getText() { return myText; }
		public float getTextHeight() { return 0.3f * myText.Split('\n').Length; }
		public float getTextWidth() { return 0.15f * myText.Length; }
		public void setFontStyle(Str style) { myFontStyle = style; }
		public void setAlignment(string alignment) { myAlignment = alignment; }
		public void setAlignment(NITextAlignmentOptions alignment) { myAlignment = alignment.ToString(); }
		public RectTransform getRectTransform() { return myRectTransform; }
	}
}

namespace ni.animation.mesh
{
	using ni.game.based;

	public enum SequenceSwitchType { Normal }

	public class MeshPart
	{
		public Str mySequenceName;
		public BaseObject mySequencePart;
	}

	public class MeshAnimator : BaseObject
	{
		public Str myName;
		public bool myIsPart;
		public Str mySequence;
		public int myFrame;
		public float myFPS = 30;
		private readonly List<MeshPart> myParts = new List<MeshPart>();
		private BaseObject myShadow;

		protected override void onObjectCreated() { initializeRendererHolder(); }

		public void setSequence(Str sequence, SequenceSwitchType type) { mySequence = sequence; myFrame = 0; }
		public void setFrame(int frame) { myFrame = frame; }
		public void setSequenceFPS(Str sequence, float fps) { myFPS = fps; }
		public float getCurrentSequenceFPS() { return myFPS; }
		public void setCurrentSequenceFPS(float fps) { myFPS = fps; }
		public void registerForUpdates() { }
		public List<MeshPart> getParts() { return myParts; }

		public override void setActive(bool isActive)
		{
			base.setActive(isActive);
			if (myIsPart) Debug.Log("mesh part " + myName + ": " + (isActive ? "shown" : "hidden") + ", sequence " + mySequence + ", fps " + myFPS);
		}

		public MeshAnimator addPart(Str name)
		{
			MeshAnimator part = createObject<MeshAnimator>(this);
			part.myName = name;
			part.myIsPart = true;
			myParts.Add(new MeshPart { mySequenceName = name, mySequencePart = part });
			return part;
		}

		public BaseObject getShadow() { return myShadow; }
		public void setShadow(BaseObject shadow) { myShadow = shadow; }
		public float getBoundsMinX(MeshUtilsRuntimeData data) { return -0.5f * Math.Abs(data.myCoefficient); }
		public float getBoundsMaxX(MeshUtilsRuntimeData data) { return 0.5f * Math.Abs(data.myCoefficient); }
	}

	public class MeshUtilsRuntimeData : EntityComponent
	{
		public static readonly int uniqueID = nextID();
		public float myCoefficient = 1;
		public float approximatePositionX;
		public void updateGraphics() { }
	}
}

namespace ni.animation
{
	using ni.animation.mesh;
	using ni.game.based;

	public static class AnimatorRegistry
	{
		public static T createFromResource<T>(Str name, bool isActive = true, bool withShadow = true) where T : MeshAnimator, new()
		{
			T animator = BaseObject.createObject<T>(null, isActive);
			animator.myName = name;
			animator.name = name.String;
			animator.getEntity().get<MeshUtilsRuntimeData>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<MeshUtilsRuntimeData>());
			animator.getEntity().get<EEMeshAnimator>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EEMeshAnimator>()).setDrawable(animator);
			animator.getEntity().add(new EEHighlightRenderer());
			animator.getEntity().add(new EETintColor());
			return animator;
		}

		public static BaseObject createFromResource(Str name, bool isActive, bool withShadow, bool isStatic)
		{
			return createFromResource<MeshAnimator>(name, isActive, withShadow);
		}
	}
}
