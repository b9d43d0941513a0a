// Stand-in for the ni engine library: scripts, tutorials, achievements, briefings and the
// engine's own windows.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using ni.game.based;
using ni.game.based.text;
using ni.game.logic;
using ni.manuscript.expressions;
using ni.serialization;
using ni.ui;
using ni.utils.str;
using UnityEngine;

namespace ni.manuscript.expressions
{
	public interface IManuscriptExpression
	{
		IManuscriptExpression create();
		string getName();
		void execute(ni.manuscript.Manuscript manuscript, JsonSerializer command);
	}
}

namespace ni.manuscript
{
	public static class ManuscriptEngine
	{
		private static readonly Dictionary<Str, bool> ourEnabled = new Dictionary<Str, bool>();
		private static bool ourIsExecutionAllowed = true;

		public static void reset() { ourEnabled.Clear(); ourIsExecutionAllowed = true; }
		public static bool isEnabledScriptsForType(Str type) { bool e; return !ourEnabled.TryGetValue(type, out e) || e; }
		public static void enableScriptsForType(Str type, bool isEnabled) { ourEnabled[type] = isEnabled; }
		public static void allowExecution(bool isAllowed) { ourIsExecutionAllowed = isAllowed; }
		public static bool isExecutionAllowed() { return ourIsExecutionAllowed; }
	}

	// a script: its commands run one a frame while scripts of its type are enabled; a running
	// tutorial script makes IsTutorialActive 1 until it ends
	public class Manuscript
	{
		public delegate void AfterCommandExecuteDelegate(Manuscript manuscript, IManuscriptExpression expression);

		private static readonly Dictionary<string, IManuscriptExpression> ourFactories = new Dictionary<string, IManuscriptExpression>();
		private readonly List<JsonSerializer> myCommands = new List<JsonSerializer>();
		private readonly List<AfterCommandExecuteDelegate> myAfterCommandDelegates = new List<AfterCommandExecuteDelegate>();
		private readonly List<Action> myCompletedListeners = new List<Action>();
		private Str myType;
		private int myCurrentCommand;
		private bool myIsEnded;
		private Job myStepJob;

		public static void addFactoryClass(IManuscriptExpression factory) { ourFactories[factory.getName()] = factory; }

		// {"type": "tutorial", "commands": [{"command": "...", ...}]}
		public static Manuscript load(JsonSerializer json)
		{
			Manuscript script = new Manuscript();
			script.myType = json.getStr("type", Str.Empty);
			JsonSerializer.Array commands = json.getArray("commands");
			for (int i = 0; commands != null && i < commands.size(); i++) script.myCommands.Add(commands.getItem(i));
			return script;
		}

		public Str getType() { return myType; }
		public void setType(Str type) { myType = type; }
		public int getCurrentCommand() { return myCurrentCommand; }
		public void setCurrentCommand(int index) { myCurrentCommand = index; }
		public void addAfterCommandExecuteDelegate(AfterCommandExecuteDelegate d) { myAfterCommandDelegates.Add(d); }
		public void addCompletedListener(Action listener) { myCompletedListeners.Add(listener); }

		public int getLibraryEndTutorialCommandFirstIndex()
		{
			for (int i = 0; i < myCommands.Count; i++) if (myCommands[i].getString("command", "") == "endTutorial") return i;
			return -1;
		}

		public void start() { schedule(); }

		private void schedule() { myStepJob = GameLogic.Instance.stage.getTImer().CallDelayed(0, step, "ManuscriptStep"); }

		private void step()
		{
			if (myIsEnded) return;
			if (!ManuscriptEngine.isEnabledScriptsForType(myType) || !ManuscriptEngine.isExecutionAllowed()) { myStepJob = GameLogic.Instance.stage.getTImer().CallDelayed(100, step, "ManuscriptStep"); return; }
			if (myCurrentCommand >= myCommands.Count) { endOfScript(); return; }
			JsonSerializer command = myCommands[myCurrentCommand];
			if (myType == SystemStrings.str_tutorial) GameLogic.Instance.variablesManager.setVariableValue(SystemStrings.str_IsTutorialActive, 1);
			IManuscriptExpression factory;
			IManuscriptExpression expression = null;
			if (ourFactories.TryGetValue(command.getString("command", ""), out factory))
			{
				expression = factory.create();
				expression.execute(this, command);
			}
			foreach (AfterCommandExecuteDelegate d in myAfterCommandDelegates.ToArray()) d(this, expression);
			myCurrentCommand++;
			if (!myIsEnded) schedule();
		}

		public void endOfScript()
		{
			if (myIsEnded) return;
			myIsEnded = true;
			GameLogic.Instance.stage.getTImer().kill(myStepJob);
			if (myType == SystemStrings.str_tutorial) GameLogic.Instance.variablesManager.setVariableValue(SystemStrings.str_IsTutorialActive, 0);
			Debug.Log("script " + myType + " ended");
			foreach (Action l in myCompletedListeners.ToArray()) l();
		}
	}
}

namespace ni.manuscript.expressions.functions
{
	public class TutorialBox : UIWindowBaseObject
	{
		protected override void onObjectCreated() { setActive(false); }

		public void setMessage(string text)
		{
			TextObjectTMP textObject = getChildByName<TextObjectTMP>("Text");
			if (textObject == null) { textObject = createObject<TextObjectTMP>(this); textObject.name = "Text"; }
			textObject.setText(text);
		}
	}

	// the command <name>: opens a message window with the command's "text" in place of the one before
	public class OpenTutorialBox : IManuscriptExpression
	{
		private static TutorialBox ourOpenBox;
		private readonly string myName;
		protected TutorialBox myMessageWindow;

		public OpenTutorialBox(string name) { myName = name; }
		public string getName() { return myName; }
		public virtual IManuscriptExpression create() { return new OpenTutorialBox(myName); }
		protected virtual void createMessageBox() { myMessageWindow = BaseObject.createObject<TutorialBox>(); }

		public void execute(ni.manuscript.Manuscript manuscript, JsonSerializer command)
		{
			if (ourOpenBox != null) ourOpenBox.destroy();
			createMessageBox();
			ourOpenBox = myMessageWindow;
			GameLogic.Instance.windowManager.addWindow(myMessageWindow);
			myMessageWindow.name = myName;
			myMessageWindow.myWindowPath = Str.create(myName);
			myMessageWindow.setMessage(command.getString("text", ""));
			myMessageWindow.showNow();
		}
	}
}

namespace ni.game.tutorial
{
	public static class TutorialManager
	{
		private static bool ourIsFogScreenOpened;
		public static bool isTutorialActive() { return GameLogic.Instance.variablesManager.getVariable(SystemStrings.str_IsTutorialActive).getValue() > 0; }
		public static void openFogScreen() { ourIsFogScreenOpened = true; }
		public static void closeFogScreen() { ourIsFogScreenOpened = false; }
		public static bool isFogScreenOpened() { return ourIsFogScreenOpened; }
	}
}

namespace ni.game.briefings
{
	public class Comics
	{
		public static bool isActive;
		private readonly Str myName;
		private Comics(Str name) { myName = name; }

		private static Comics find(string name) { return ResourceFiles.exists("Data/Comics/" + name) ? new Comics(Str.create(name)) : null; }
		public static Comics getForewordComics(Str windowName) { return windowName == null ? null : find(windowName.String + "_foreword"); }
		public static Comics getAfterwordComics(Str windowName) { return windowName == null ? null : find(windowName.String + "_afterword"); }

		public void play(Action onFinished)
		{
			Debug.Log("comics: " + myName);
			onFinished();
		}
	}

	// a dialog of a level: its lines are shown, then it is finished
	public class Dialog
	{
		public static bool isActive;
		public bool myIsFinished;
		private readonly List<string> myLines = new List<string>();
		private Action myOnFinished;

		public static Dialog getDialog(Str windowName, Str name)
		{
			string path = "Data/Levels/" + windowName + "_" + name;
			if (!(ResourceFiles.tryRead(path) is JsonObject lines)) return null;
			Dialog dialog = new Dialog();
			foreach (JsonNode line in (JsonArray)lines["lines"]) dialog.myLines.Add((string)line);
			return dialog;
		}

		public void play(Action onFinished)
		{
			myOnFinished = onFinished;
			isActive = true;
			foreach (string line in myLines) Debug.Log("dialog: " + ni.game.based.L.localization.getText(line));
			finish();
		}

		public void finish()
		{
			if (myIsFinished) return;
			myIsFinished = true;
			isActive = false;
			myOnFinished?.Invoke();
		}
	}
}

namespace ni.game.achievements
{
	public class Achieve
	{
		public int myId;
		public string myNameKey, myDescriptionKey;
		public Str myIcon;
		public bool myIsCompleted;
		public string getNameKey() { return myNameKey; }
		public string getDescriptionKey() { return myDescriptionKey; }
		public Str getIcon() { return myIcon; }
		public bool getCompleted() { return myIsCompleted; }
	}

	// achievements of Data/<config>: completed ones kept in the player's profile, shown in turn
	public static class AchieveManager
	{
		private static readonly List<Achieve> ourAchieves = new List<Achieve>();
		private static readonly Queue<Achieve> ourShowQueue = new Queue<Achieve>();
		private static bool ourIsListening;
		private static string ourConfigName;

		public static void loadConfig(string name)
		{
			ourConfigName = name;
			ourAchieves.Clear();
			JsonArray list = (JsonArray)((JsonObject)ResourceFiles.read("Data/" + name))["achieves"];
			foreach (JsonNode n in list)
			{
				ourAchieves.Add(new Achieve { myId = ourAchieves.Count, myNameKey = (string)n["name"], myDescriptionKey = (string)n["description"], myIcon = Str.create((string)n["icon"]) });
			}
		}

		// the completed flags as the current player has them
		public static void reset(string name)
		{
			ourShowQueue.Clear();
			foreach (Achieve a in ourAchieves) a.myIsCompleted = GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(key(name, a.myId), false);
		}

		private static string key(string name, int id) { return GameLogic.Instance.userProfilesManager.getCurrentUserName() + "_" + name.ToUpper() + "_" + id; }

		public static void save(string name)
		{
			foreach (Achieve a in ourAchieves) if (a.myIsCompleted) GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(key(name, a.myId), true);
		}

		public static void startListen(int levelNum) { ourIsListening = true; }
		// the end of a level's listening: what was completed in it is kept
		public static void stopListen()
		{
			if (ourIsListening && ourConfigName != null) save(ourConfigName);
			ourIsListening = false;
		}

		public static void setAchieveCompleted(int id, bool isCompleted)
		{
			Achieve a = getAchieve(id);
			if (a == null || a.myIsCompleted == isCompleted) return;
			a.myIsCompleted = isCompleted;
			if (isCompleted) ourShowQueue.Enqueue(a);
		}

		public static bool isShowQueueEmpty() { return ourShowQueue.Count == 0; }
		public static Achieve getAchieveToShow() { return ourShowQueue.Dequeue(); }
		public static int getAchievesCount() { return ourAchieves.Count; }
		public static int getCompletedAchievesCount() { return ourAchieves.FindAll(a => a.myIsCompleted).Count; }
		public static Achieve getAchieve(int id) { return id >= 0 && id < ourAchieves.Count ? ourAchieves[id] : null; }
	}
}

namespace ni.ui
{
	public class BaseDialogWindow : UIWindowBaseObject
	{
	}

	public class AuthorsWindow : UIWindowBase
	{
	}

	public class OptionsWindow : UIWindowBase
	{
		public static bool lastTutorialScriptsState;
	}

	// a message; closing it calls its closed delegate
	public class InfoWindow : UIWindowBase
	{
		private NoArgDelegate myClosedDelegate;

		public void setInfoText(string text) { setText("InfoText", text); }
		public void setClosedDelegate(NoArgDelegate closed) { myClosedDelegate = closed; }

		public override void destroy()
		{
			base.destroy();
			myClosedDelegate?.Invoke();
		}
	}

	// a question: the action button calls the action delegate, either button closes it
	public class ConfirmationWindowMesh : UIWindowBase
	{
		private Action myActionDelegate;

		protected override void onCreated()
		{
			base.onCreated();
			getChildByName<NIButtonMesh>("ActionButton")?.addListener(b => { destroy(); myActionDelegate?.Invoke(); });
			getChildByName<NIButtonMesh>("CancelButton")?.addListener(b => destroy());
		}

		public void setFirstText(string text) { setText("FirstText", text); }
		public void setActionButtonText(string text) { setText("ActionButtonText", text); }
		public void setCancelButtonText(string text) { setText("CancelButtonText", text); }
		public void setActionDelegate(Action action) { myActionDelegate = action; }
	}
}

namespace ni.game.based.ui
{
	public class TitleHolder
	{
		public TextObjectTMP Text;
		public string myAlignment;
		public void applyAlignment() { myAlignment = Text.myAlignment; }
	}

	// a popup with a background and a title text
	public class InfoPopupBase : UIWindowBaseObject
	{
		protected TitleHolder myTitleHolder;
		public Str myBackTexture;
		public float myHorizontalIndent, myVerticalIndent;
		public int myShowTimeout, myHideTimeout;

		protected override void onCreated() { createControls(); }

		protected virtual void createControls()
		{
			TextObjectTMP text = getChildByName<TextObjectTMP>("Title");
			if (text == null) { text = createObject<TextObjectTMP>(this); text.name = "Title"; }
			myTitleHolder = new TitleHolder { Text = text };
		}

		public virtual void initialize(int showTimeout, int hideTimeout, float showTweenDuration)
		{
			myShowTimeout = showTimeout;
			myHideTimeout = hideTimeout;
			layout();
		}

		protected void initBackInfo(Str texture) { myBackTexture = texture; }
		protected void setHorizontalIndent(float indent) { myHorizontalIndent = indent; }
		protected void setVerticalIndent(float indent) { myVerticalIndent = indent; }
		public virtual void layout() { }
	}
}
