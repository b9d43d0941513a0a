// Stand-in for the ni engine library: windows built from their layout files, controls and tweens.
// What is shown goes to the console: a line for each window shown or hidden, with its texts.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using ni.game.based;
using ni.game.based.text;
using ni.events;
using ni.game.logic;
using ni.utils.str;
using UnityEngine;

namespace ni.ui
{
	public enum WindowType { System, SystemTop, SystemTopNoModal, Popup }

	public interface IWindowControl
	{
	}

	public interface IWindowFabric
	{
		UIWindowBaseObject createWindow();
	}

	public delegate void NoArgDelegate();

	public class UIWindowLoadedEvent : AbstractEvent
	{
		public readonly Str windowPath;
		public readonly UIWindowBaseObject windowObject;
		public UIWindowLoadedEvent(Str path, UIWindowBaseObject window) { windowPath = path; windowObject = window; }
	}

	public class EEResolutionChangeEvent : AbstractEvent { }
	public class MovieStartedEvent : AbstractEvent { }
	public class MouseClickEvent : AbstractEvent { }

	public class PauseChangedEvent : AbstractEvent { }

	public class PauseWindowEvent : AbstractEvent
	{
		public readonly bool isOpen;
		public PauseWindowEvent(bool open) { isOpen = open; }
	}

	public class UIWindowBaseObject : BaseObject
	{
		public Str myWindowPath;
		public WindowType myWindowType;
		private readonly List<Action> myOnHideDelegates = new List<Action>();
		private readonly List<Action> myOnBeforeHideDelegates = new List<Action>();

		protected virtual void onCreated() { }
		protected virtual void onShow() { }
		protected virtual void onHide() { }
		public virtual void initialize() { }

		internal void create(Str path, WindowType type)
		{
			myWindowPath = path;
			myWindowType = type;
			name = path == null ? name : path.String;
			setActive(false);
			if (path != null) WindowLayout.build(this, ResourceFiles.tryRead(path.String) as JsonObject);
			onCreated();
		}

		public void showNow()
		{
			setActive(true);
			onShow();
			Debug.Log("window shown: " + name + WindowLayout.describe(this));
		}

		public void show() { showNow(); }

		public void hideNow()
		{
			if (!isActive())
			{
				setActive(false);
				return;
			}
			foreach (Action a in myOnBeforeHideDelegates.ToArray()) a();
			setActive(false);
			onHide();
			Debug.Log("window hidden: " + name);
			foreach (Action a in myOnHideDelegates.ToArray()) a();
		}

		public override void destroy()
		{
			if (isDestroyed()) return;
			if (isActive()) hideNow();
			base.destroy();
			GameLogic.Instance.windowManager.onWindowDestroyed(this);
		}

		public void addOnHideDelegate(Action a) { myOnHideDelegates.Add(a); }
		public void removeOnHideDelegate(Action a) { myOnHideDelegates.Remove(a); }
		public void addOnBeforeHideDelegate(Action a) { myOnBeforeHideDelegates.Add(a); }
	}

	// a window with a back button that closes it and a logo
	public class UIWindowBase : UIWindowBaseObject
	{
		protected NIButtonMesh myBackButtonMesh;
		protected BaseObject myLogo;

		protected override void onCreated()
		{
			myBackButtonMesh = getChildByName<NIButtonMesh>("BackButton");
			myLogo = getChildByName<BaseObject>("Logo");
			if (myBackButtonMesh != null)
			{
				myBackButtonMesh.addListener(b => destroy());
				setBackButtonPosition();
			}
			if (myLogo != null) setLogoPosition();
		}

		protected virtual void setBackButtonPosition() { }
		protected virtual void setLogoPosition() { }
	}

	// the pause menu: the game time stops while it is shown; its ContinueButton closes it and the
	// tutorial scripts come back as OptionsWindow.lastTutorialScriptsState kept them
	public class PauseWindow : UIWindowBaseObject
	{
		private bool myHasPausedTime;

		protected override void onCreated()
		{
			getChildByName<NIButtonMesh>("ContinueButton")?.addListener(b => hideNow());
		}

		protected override void onShow()
		{
			myHasPausedTime = !GameLogic.Instance.gameTimer.isPaused();
			GameLogic.Instance.gameTimer.pause();
			GameLogic.Instance.eventManager.fireEvent(new PauseWindowEvent(true));
		}

		protected override void onHide()
		{
			if (myHasPausedTime) GameLogic.Instance.gameTimer.resume();
			if (OptionsWindow.lastTutorialScriptsState) ni.manuscript.ManuscriptEngine.enableScriptsForType(SystemStrings.str_tutorial, true);
			GameLogic.Instance.eventManager.fireEvent(new PauseWindowEvent(false));
		}
	}

	// the change-player menu: a button for each player that the game registered, its word the player's
	// name; a press makes that player current, closes the menu and goes back to the main menu
	public class ChangePlayerWindow : UIWindowBase
	{
		protected override void onCreated()
		{
			base.onCreated();
			GlobalResourcesManager players = GameLogic.Instance.globalResourcesManager;
			for (int i = 0; i < players.getGlobalResourceCount(); i++)
			{
				Str player = players.getNameOfResourceAtIndex(i);
				NIButtonMesh button = createObject<NIButtonMesh>(this);
				button.name = "Player" + i + "Button";
				button.myAction = player.String;
				TextObjectTMP text = createObject<TextObjectTMP>(button);
				text.name = button.name + "Text";
				text.setText(player.String);
				button.addListener(b =>
				{
					BaseBootManager.tryToChangePlayer(player);
					destroy();
					GameLogic.Instance.eventManager.fireEvent(new ActionEvent("GOTO_MENU", null));
				});
			}
		}
	}

	public static class WindowLayout
	{
		// {"children": [{"name": "...", "type": "text|button|mesh|checkbox|slideArea|object", "text": "...", "action": "...", "children": [...]}]}
		public static void build(BaseObject parent, JsonObject layout)
		{
			if (layout == null || !(layout["children"] is JsonArray children)) return;
			foreach (JsonNode node in children)
			{
				JsonObject item = node as JsonObject;
				string type = (string)item["type"] ?? "object";
				BaseObject child;
				switch (type)
				{
					case "text": child = BaseObject.createObject<TextObjectTMP>(parent); break;
					case "button": child = BaseObject.createObject<NIButtonMesh>(parent); break;
					case "checkbox": child = BaseObject.createObject<NICheckboxMesh>(parent); break;
					case "mesh": child = BaseObject.createObject<MeshAnimatorObject>(parent); break;
					case "slideArea": child = BaseObject.createObject<NISlideAreaNew>(parent); break;
					default: child = BaseObject.createObject<DisplayObject>(parent); break;
				}
				child.name = (string)item["name"];
				if (item["text"] != null) ((TextObjectTMP)child).setText((string)item["text"]);
				if (item["action"] != null) ((NIButtonMesh)child).myAction = (string)item["action"];
				if (item["mesh"] != null) ((MeshAnimatorObject)child).setMesh(Str.create((string)item["mesh"]));
				build(child, item);
			}
		}

		public static string describe(BaseObject root)
		{
			List<string> texts = new List<string>();
			collect(root, texts);
			return texts.Count == 0 ? "" : " | " + string.Join(" | ", texts);
		}

		private static void collect(BaseObject obj, List<string> texts)
		{
			foreach (BaseObject child in obj.getChildren())
			{
				if (!child.isActive()) continue;
				if (child is TextObjectTMP text && text.getText().Length > 0) texts.Add(child.name + ": " + text.getText());
				if (child is MeshAnimatorObject mesh && mesh.myMesh != null) texts.Add(child.name + ": <" + mesh.myMesh + ">");
				if (child is ni.animation.mesh.MeshAnimator animator && !(obj is MeshAnimatorObject) && animator.myName != null) texts.Add(child.name + ": <" + animator.myName + ">");
				collect(child, texts);
			}
		}
	}

	public class WindowManager
	{
		private readonly Dictionary<Str, IWindowFabric> myFabrics = new Dictionary<Str, IWindowFabric>();
		public readonly List<UIWindowBaseObject> myWindows = new List<UIWindowBaseObject>();
		private bool myIsModal;

		public void registerWindowFabric(Str path, IWindowFabric fabric) { myFabrics[path] = fabric; }

		public T openWindow<T>(Str path, WindowType type, object tweens = null, bool isShow = true) where T : UIWindowBaseObject, new()
		{
			T window = BaseObject.createObject<T>();
			window.create(path, type);
			myWindows.Add(window);
			if (isShow) window.showNow();
			return window;
		}

		public T openWindowWithFog<T>(Str path, WindowType type, object tweens = null) where T : UIWindowBaseObject, new()
		{
			return openWindow<T>(path, type, tweens);
		}

		public T openWindowWithShadingTween<T>(Str path) where T : UIWindowBaseObject, new() { return openWindow<T>(path, WindowType.System); }

		// the window of a screen: made by its registered fabric, else a plain one; shown after UIWindowLoadedEvent
		public UIWindowBaseObject loadWindow(Str path)
		{
			IWindowFabric fabric;
			UIWindowBaseObject window = myFabrics.TryGetValue(path, out fabric) ? fabric.createWindow() : BaseObject.createObject<UIWindowBase>();
			window.create(path, WindowType.System);
			myWindows.Add(window);
			GameLogic.Instance.eventManager.fireEvent(new UIWindowLoadedEvent(path, window));
			window.showNow();
			return window;
		}

		// an action event is a press of the button with that action in the newest shown window that has one
		public void pressButton(string action)
		{
			for (int i = myWindows.Count - 1; i >= 0; i--)
			{
				if (!myWindows[i].isActive()) continue;
				NIButtonMesh button = findButton(myWindows[i], action);
				if (button != null) { button.press(); return; }
			}
		}

		private static NIButtonMesh findButton(BaseObject parent, string action)
		{
			foreach (BaseObject child in parent.getChildren())
			{
				if (child is NIButtonMesh button && button.myAction == action && button.isActive()) return button;
				NIButtonMesh found = findButton(child, action);
				if (found != null) return found;
			}
			return null;
		}

		public T findWindow<T>() where T : UIWindowBaseObject
		{
			foreach (UIWindowBaseObject w in myWindows) if (w is T t) return t;
			return null;
		}

		internal void onWindowDestroyed(UIWindowBaseObject window) { myWindows.Remove(window); }
		public void addWindow(UIWindowBaseObject window) { if (!myWindows.Contains(window)) myWindows.Add(window); }

		public BaseObject createFogScreen(WindowType type)
		{
			BaseObject fog = BaseObject.createObject<BaseObject>();
			fog.name = "fog";
			return fog;
		}

		public bool isWindowOnTop() { return myIsModal; }
		public void setModalWindow(bool isModal) { myIsModal = isModal; }
	}

	public class NIButtonMesh : BaseObject
	{
		private readonly List<Action<NIButtonMesh>> myListeners = new List<Action<NIButtonMesh>>();
		private bool myIsEnabled = true;
		public string myAction;

		public void addListener(Action<NIButtonMesh> listener) { myListeners.Add(listener); }
		public void removeAllListeners() { myListeners.Clear(); }
		public void setEnabled(bool isEnabled) { myIsEnabled = isEnabled; }
		public bool isEnabled() { return myIsEnabled; }

		// a press: the window manager calls it for the action event of the button's action
		public void press()
		{
			if (!myIsEnabled) return;
			foreach (Action<NIButtonMesh> l in myListeners.ToArray()) l(this);
		}
	}

	public class NICheckboxMesh : BaseObject
	{
		public ni.animation.mesh.MeshAnimator myMeshAnimator;
		private bool myIsChecked;
		protected override void onObjectCreated() { myMeshAnimator = createObject<ni.animation.mesh.MeshAnimator>(this); }
		public void setChecked(bool isChecked) { myIsChecked = isChecked; }
		public bool isChecked() { return myIsChecked; }
	}

	public interface IGridLayout
	{
		void setGridItemTemplate(string path);
		void setParameters(int columns, float x, float y, float z);
		void setItemHeight(float height);
		void setup(uint count, Action<int, IWindowControl> setupItem);
		void setup(int count, Action<int, IWindowControl> setupItem);
	}

	public class GridLayout : DisplayObject, IGridLayout
	{
		private string myTemplate;
		public float myItemHeight;

		public void setGridItemTemplate(string path) { myTemplate = path; }
		public void setParameters(int columns, float x, float y, float z) { }
		public void setItemHeight(float height) { myItemHeight = height; }
		public void setup(uint count, Action<int, IWindowControl> setupItem) { setup((int)count, setupItem); }

		public void setup(int count, Action<int, IWindowControl> setupItem)
		{
			foreach (BaseObject child in new List<BaseObject>(getChildren())) child.destroy();
			for (int i = 0; i < count; i++)
			{
				DisplayObject item = createObject<DisplayObject>(this);
				item.name = "item" + i;
				if (myTemplate != null) WindowLayout.build(item, ResourceFiles.tryRead(myTemplate) as JsonObject);
				setupItem(i, item);
			}
		}
	}

	public class NISlideAreaNew : BaseObject
	{
		private GridLayout myContent;
		public float myContentPosition;
		public float myWheelStep;
		public bool myIsWheelEnabled;

		public IGridLayout getContentContainer()
		{
			if (myContent == null) { myContent = createObject<GridLayout>(this); myContent.name = "Content"; }
			return myContent;
		}

		public void resetContent() { if (myContent != null) { myContent.destroy(); myContent = null; } }
		public void setContentPosition(float position) { myContentPosition = position; }
		public void setWheelStep(float step) { myWheelStep = step; }
		public void setWheelEnabled(bool isEnabled) { myIsWheelEnabled = isEnabled; }
	}

	public static class UI
	{
		public static readonly object tweenFabricFade = new object();
	}
}
