// Stand-in for the ni engine library: the game logic singleton, events, timers, variables and
// the player profile. Plain, but each part does the work its callers rely on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using ni.events;
using ni.game.based;
using ni.ui;
using ni.utils.calc;
using ni.utils.str;
using UnityEngine;

namespace ni.game.logic
{
	public delegate void Job();

	public static class JobExtensions
	{
		extension(Job job)
		{
			// a job is completed once no timer holds it any more
			public bool isCompleted => !Timer.isPending(job);
		}
	}

	public class ActionEvent : AbstractEvent
	{
		public readonly string ACTION;
		public readonly object myParameter;
		public ActionEvent(string action, object parameter = null) { ACTION = action; myParameter = parameter; }
	}

	public class Timer
	{
		private class Task
		{
			public Job myJob;
			public int myDelay;
			public long myDue;
			public bool myRepeat;
			public int myCount;
		}

		private static readonly HashSet<Job> ourPending = new HashSet<Job>();
		private static readonly Dictionary<Job, int> ourDelays = new Dictionary<Job, int>();
		private readonly List<Task> myTasks = new List<Task>();
		private long myTime;
		private bool myIsPaused;

		public static bool isPending(Job job) { return ourPending.Contains(job); }

		// repeat with count 0 runs until killed; with a count, that many times
		public Job CallDelayed(int delay, Job job, string name = null, bool repeat = false, int count = 0)
		{
			if (job == null) return null;
			myTasks.Add(new Task { myJob = job, myDelay = delay, myDue = myTime + delay, myRepeat = repeat, myCount = count });
			ourPending.Add(job);
			ourDelays[job] = delay;
			return job;
		}

		// puts a job that was killed back with the delay it had
		public Job CallDelayed(Job job)
		{
			int delay;
			ourDelays.TryGetValue(job, out delay);
			return CallDelayed(delay, job);
		}

		public void kill(Job job)
		{
			if (job == null) return;
			myTasks.RemoveAll(t => t.myJob == job);
			ourPending.Remove(job);
		}

		public void killAll()
		{
			foreach (Task t in myTasks) ourPending.Remove(t.myJob);
			myTasks.Clear();
		}

		public void pause() { myIsPaused = true; }
		public void resume() { myIsPaused = false; }
		public bool isPaused() { return myIsPaused; }
		public long getGameTimerCounter() { return myTime; }
		public void resetCounter() { myTime = 0; }

		// runs each task that is due, once a frame; tasks added meanwhile wait for the next frame
		public void update(int milliseconds)
		{
			if (myIsPaused) return;
			long end = myTime + milliseconds;
			HashSet<Task> waiting = new HashSet<Task>(myTasks);
			while (true)
			{
				Task next = null;
				foreach (Task t in myTasks) if (waiting.Contains(t) && t.myDue <= end && (next == null || t.myDue < next.myDue)) next = t;
				if (next == null) break;
				waiting.Remove(next);
				myTime = Math.Max(myTime, next.myDue);
				bool again = next.myRepeat && (next.myCount == 0 || --next.myCount > 0);
				if (again) next.myDue = myTime + Math.Max(1, next.myDelay);
				else { myTasks.Remove(next); ourPending.Remove(next.myJob); }
				next.myJob();
				if (myIsPaused) return;
			}
			myTime = end;
		}
	}

	public class VariablesManager
	{
		private readonly Dictionary<Str, CalcVarBase> myVariables = new Dictionary<Str, CalcVarBase>();

		public CalcVarBase tryGetVariable(Str name)
		{
			CalcVarBase variable;
			return name != null && myVariables.TryGetValue(name, out variable) ? variable : null;
		}

		public CalcVarBase getVariable(Str name)
		{
			CalcVarBase variable = tryGetVariable(name);
			if (variable == null)
			{
				variable = new CalcVarBase(name, 0);
				myVariables[name] = variable;
			}
			return variable;
		}

		public void setVariableValue(Str name, object value) { getVariable(name).setValue(value); }
		public int getVariableValueAsInt(Str name) { return (int)getVariable(name).getValue(); }
		public object getVariableDefaultValue(Str name) { return getVariable(name).getDefaultValue(); }

		public void define(Str name, object value)
		{
			CalcVarBase variable = getVariable(name);
			variable.setDefaultValue(value);
			variable.setValue(value);
		}

		public List<CalcVarBase> getVariables() { return new List<CalcVarBase>(myVariables.Values); }
	}

	// The player profile: one JSON file in the save folder that the host chooses.
	public class UserProfilesManager
	{
		public static string saveFolder = Path.Combine(Environment.CurrentDirectory, "save");
		private static readonly Str str_defaultUserName = Str.create("newbie");
		private JsonObject myProfile;
		private Str myCurrentUserName;

		private string getFilePath() { return Path.Combine(saveFolder, "profile.json"); }

		public bool isProfileExisting() { return myProfile != null; }

		// no file: the default profile; a file that does not parse: an exception
		public void loadConfig()
		{
			if (!File.Exists(getFilePath()))
			{
				createDefaultProfileConfig();
				return;
			}
			JsonObject profile = JsonNode.Parse(File.ReadAllText(getFilePath())) as JsonObject;
			if (profile == null) throw new InvalidDataException("profile is not a JSON object");
			myProfile = profile;
			string current = (string)myProfile["currentUser"];
			myCurrentUserName = current == null ? null : Str.create(current);
		}

		public void createDefaultProfileConfig()
		{
			myProfile = new JsonObject { ["currentUser"] = str_defaultUserName.String, ["users"] = new JsonObject() };
			myCurrentUserName = str_defaultUserName;
			BaseBootManager.Instance?.addGlobalResource();
			save();
		}

		public Str getDefaultUserName() { return myCurrentUserName ?? str_defaultUserName; }
		public Str getCurrentUserName() { return myCurrentUserName; }

		// a player new to the profile starts as a new profile does
		public void setCurrentUserName(Str name)
		{
			if (myProfile == null) loadConfig();
			bool isNewUser = !(myProfile["users"] is JsonObject users && users.ContainsKey(name.String));
			myCurrentUserName = name;
			myProfile["currentUser"] = name.String;
			save();
			if (isNewUser) BaseBootManager.Instance?.addGlobalResource();
		}

		private JsonObject getUserValues()
		{
			if (myProfile == null) createDefaultProfileConfig();
			JsonObject users = myProfile["users"] as JsonObject;
			if (users == null) { users = new JsonObject(); myProfile["users"] = users; }
			string user = getDefaultUserName().String;
			JsonObject values = users[user] as JsonObject;
			if (values == null) { values = new JsonObject(); users[user] = values; }
			return values;
		}

		public int getValueOfCurrentUserProfileByKey(string key)
		{
			JsonNode node = getUserValues()[key];
			return node == null ? 0 : ni.utils.math.TypeConvert.asInt(node.ToString());
		}

		public bool getValueOfCurrentUserProfileByKey(string key, bool def)
		{
			JsonNode node = getUserValues()[key];
			return node == null ? def : node.ToString() == "true";
		}

		public Str getValueOfCurrentUserProfileByKeyAsStr(string key)
		{
			JsonNode node = getUserValues()[key];
			return node == null ? null : Str.create(node.ToString());
		}

		public void setValueOfCurrentUserProfileByKey(string key, int value) { set(key, value); }
		public void setValueOfCurrentUserProfileByKey(string key, bool value) { set(key, value); }
		public void setValueOfCurrentUserProfileByKey(string key, string value) { set(key, value); }

		private void set(string key, JsonNode value)
		{
			getUserValues()[key] = value;
			Debug.Log("profile: " + key + " = " + value.ToJsonString());
			save();
		}

		private JsonObject getStorage()
		{
			if (myProfile == null) createDefaultProfileConfig();
			if (!(myProfile["storage"] is JsonObject storage)) { storage = new JsonObject(); myProfile["storage"] = storage; }
			return storage;
		}

		public T readStorage<T>(string key, T def)
		{
			JsonNode node = getStorage()[key];
			return node == null ? def : node.GetValue<T>();
		}


		public void save()
		{
			Directory.CreateDirectory(saveFolder);
			File.WriteAllText(getFilePath(), myProfile.ToJsonString());
		}
	}
}

namespace ni.events
{
	using ni.game.logic;

	public abstract class AbstractEvent
	{
	}

	public interface IListenerHolder
	{
		void unlisten();
	}

	public class EventManager
	{
		private class Listener : IListenerHolder
		{
			public EventManager myManager;
			public Type myType;
			public Action<AbstractEvent> myAction;
			public void unlisten() { myManager.remove(this); }
		}

		private readonly Dictionary<Type, List<Listener>> myListeners = new Dictionary<Type, List<Listener>>();

		public IListenerHolder registerListener<T>(Action<T> action) where T : AbstractEvent
		{
			Listener listener = new Listener { myManager = this, myType = typeof(T), myAction = evt => action((T)evt) };
			if (!myListeners.TryGetValue(typeof(T), out List<Listener> list))
			{
				list = new List<Listener>();
				myListeners[typeof(T)] = list;
			}
			list.Add(listener);
			return listener;
		}

		private void remove(Listener listener)
		{
			if (myListeners.TryGetValue(listener.myType, out List<Listener> list)) list.Remove(listener);
		}

		public void fireEvent<T>(T evt) where T : AbstractEvent
		{
			if (evt is ActionEvent action) Debug.Log("action event: " + action.ACTION);
			for (Type type = evt.GetType(); type != typeof(object); type = type.BaseType)
			{
				if (myListeners.TryGetValue(type, out List<Listener> list))
				{
					foreach (Listener listener in list.ToArray())
					{
						if (list.Contains(listener)) listener.myAction(evt);
					}
				}
			}
		}
	}

}

namespace ni.utils.calc
{
	public delegate void ValueListener(CalcVarBase variable, float oldValue, float newValue);

	public class CalcVarBase
	{
		private readonly Str myName;
		private float myValue;
		private object myDefaultValue;
		private ulong myNextListenerId = 1;
		private readonly Dictionary<ulong, ValueListener> myListeners = new Dictionary<ulong, ValueListener>();

		public CalcVarBase(Str name, float value) { myName = name; myValue = value; myDefaultValue = value; }

		public Str getName() { return myName; }
		public float getValue() { return myValue; }
		public object getDefaultValue() { return myDefaultValue; }
		public void setDefaultValue(object value) { myDefaultValue = value; }

		public void setValue(object value)
		{
			float oldValue = myValue;
			myValue = ni.utils.math.TypeConvert.asFloat(value);
			if (oldValue != myValue)
			{
				foreach (ValueListener listener in new List<ValueListener>(myListeners.Values)) listener(this, oldValue, myValue);
			}
		}

		public void inc(object amount) { setValue(myValue + ni.utils.math.TypeConvert.asFloat(amount)); }

		public ulong addValueListener(ValueListener listener)
		{
			ulong id = myNextListenerId++;
			myListeners[id] = listener;
			return id;
		}

		public void removeValueListener(ulong id) { myListeners.Remove(id); }
	}

	public class Variable : CalcVarBase
	{
		public Variable(Str name, float value) : base(name, value) { }
	}
}
