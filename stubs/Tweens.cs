// Stand-in for the ni engine library: tweens run by MF.animator as the host advances time,
// and the MF helpers that have no other name.
using System;
using System.Collections.Generic;
using ni.game.based;
using ni.game.based.text;
using ni.events;
using ni.game.logic;
using ni.utils.str;
using UnityEngine;

namespace ni.ui
{
	public delegate void TweenFinished();

	public static class TweenFunctions
	{
		public static readonly Func<float, float> linear = t => t;
		public static readonly Func<float, float> outQuad = t => t * (2 - t);
		public static readonly Func<float, float> inQuad = t => t * t;
	}

	public abstract class Tween
	{
		private readonly List<TweenFinished> myFinishListeners = new List<TweenFinished>();
		protected bool myIsLooped;
		public bool isFinished;

		public virtual void start() { isFinished = false; }
		public void reset() { start(); }
		public Tween setLooped(bool isLooped) { myIsLooped = isLooped; return this; }
		public void addFinishListener(TweenFinished listener) { myFinishListeners.Add(listener); }
		public void destroy(bool isComplete = false) { MF.animator.removeTween(this); }

		// advances by the frame's time; returns the time left over once finished
		public abstract float step(float seconds);

		protected void finish()
		{
			isFinished = true;
			foreach (TweenFinished l in myFinishListeners.ToArray()) l();
		}

		public void update(float seconds)
		{
			float left = step(seconds);
			if (left >= 0)
			{
				if (myIsLooped) { start(); }
				else finish();
			}
		}
	}

	public class TFloat : Tween
	{
		private readonly float myDuration, myFrom, myTo;
		private readonly Func<float, float> myEase;
		private readonly Action<float> myOnUpdate;
		private float myTime;

		public TFloat(float duration, float from, float to, Func<float, float> ease, Action<float> onUpdate, bool isRelative = false)
		{
			myDuration = duration; myFrom = from; myTo = to; myEase = ease ?? TweenFunctions.linear; myOnUpdate = onUpdate;
		}

		public override void start() { base.start(); myTime = 0; }

		public override float step(float seconds)
		{
			myTime += seconds;
			float t = myDuration <= 0 ? 1 : Math.Min(1, myTime / myDuration);
			myOnUpdate?.Invoke(myFrom + (myTo - myFrom) * myEase(t));
			return myTime >= myDuration ? myTime - myDuration : -1;
		}
	}

	public class TweenMulti : Tween
	{
		private readonly Tween[] myTweens;
		private int myIndex;

		public TweenMulti(params Tween[] tweens) { myTweens = tweens; }

		public override void start() { base.start(); myIndex = 0; foreach (Tween t in myTweens) t.start(); }

		public override float step(float seconds)
		{
			float left = seconds;
			while (myIndex < myTweens.Length)
			{
				left = myTweens[myIndex].step(left);
				if (left < 0) return -1;
				myIndex++;
			}
			return left;
		}
	}

	public static class TweenTextObjectAlpha
	{
		public static Tween[] create(TextObjectTMP text, bool isLooped, float duration, float from, float to)
		{
			if (text != null) text.initializeRendererHolder();
			return new Tween[] { new TFloat(duration, from, to, null, v => { if (text != null) text.rendererHolder.setAlpha(v); }) };
		}
	}

	public class Animator
	{
		private readonly List<Tween> myTweens = new List<Tween>();

		public void addTween(Tween tween)
		{
			if (tween == null || myTweens.Contains(tween)) return;
			tween.start();
			myTweens.Add(tween);
		}

		public void removeTween(Tween tween) { if (tween != null) myTweens.Remove(tween); }
		public bool isPerforming(Tween tween) { return tween != null && myTweens.Contains(tween); }

		public Tween createScaleTween(Transform transform, bool isLooped, float from, float to)
		{
			return new TFloat(0.5f, from, to, null, v => transform.localScale = new Vector3(v, v, 1)).setLooped(isLooped);
		}

		public Tween createPopupTween(UIWindowBaseObject window)
		{
			return new TFloat(0.3f, 0.6f, 1f, TweenFunctions.outQuad, v => window.transform.localScale = new Vector3(v, v, 1));
		}

		public void update(float seconds)
		{
			foreach (Tween t in myTweens.ToArray())
			{
				if (!myTweens.Contains(t)) continue;
				t.update(seconds);
				if (t.isFinished) myTweens.Remove(t);
			}
		}
	}

	public class WindowsHelperLogic
	{
		private Job myBriefingCompletedDelegate;
		public Job getBriefingCompletedDelegate() { return myBriefingCompletedDelegate; }
		public void setBriefingCompletedDelegate(Job job) { myBriefingCompletedDelegate = job; }

		// the foreword comic of the window, if it has one, then the callback
		public void processForeword(Str windowName, Action callback)
		{
			ni.game.briefings.Comics comics = ni.game.briefings.Comics.getForewordComics(windowName);
			if (comics != null) comics.play(callback);
			else callback();
		}

		public void processDialog(ni.game.briefings.Dialog dialog, Action onCompleted) { dialog.play(onCompleted); }
	}

	public class ScreenHelper
	{
		public bool myIsFogged;
		public void fogScreen(bool isFog) { myIsFogged = isFog; }
	}

	public class Syncronizer
	{
		public void stickToParentTopAndBottom(RectTransform transform, float k) { }
	}

	public class GlobalInterface : BaseObject
	{
		public GlobalInterface() { gameObject = new GameObject("GlobalInterface"); }
		public void addObject(BaseObject obj) { addChild(obj); }
	}

	// pause of the gameplay: the level waits paused for the first click
	public class Device
	{
		private bool myIsPaused;
		public bool isPaused() { return myIsPaused; }

		public void setPaused(bool isPaused)
		{
			if (myIsPaused == isPaused) return;
			myIsPaused = isPaused;
			if (isPaused) GameLogic.Instance.gameTimer.pause(); else GameLogic.Instance.gameTimer.resume();
			GameLogic.Instance.eventManager.fireEvent(new PauseChangedEvent());
		}
	}

	public class GraphGrid
	{
		public int myNumLayers = 1;
		public int getNumLayers() { return myNumLayers; }
	}

	// small key-value storage: the "storage" object of the player profile file
	public class Storager
	{
		public T read<T>(string key, T def) { return GameLogic.Instance.userProfilesManager.readStorage(key, def); }
		public void save(bool isForce) { GameLogic.Instance.userProfilesManager.save(); }
	}

	public static class MF
	{
		public static Animator animator = new Animator();
		public static WindowsHelperLogic windowsHelperLogic = new WindowsHelperLogic();
		public static ScreenHelper screenHelper = new ScreenHelper();
		public static Syncronizer syncronizer = new Syncronizer();
		public static GlobalInterface globalInterface = new GlobalInterface();
		public static Device device = new Device();
		public static GraphGrid graphGrid = new GraphGrid();
		public static Storager storager = new Storager();

		// a new game: the helpers start empty
		public static void reset()
		{
			animator = new Animator();
			windowsHelperLogic = new WindowsHelperLogic();
			screenHelper = new ScreenHelper();
			globalInterface = new GlobalInterface();
			device = new Device();
			graphGrid = new GraphGrid();
			storager = new Storager();
		}
	}
}
