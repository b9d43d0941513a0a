/*
 * A window that destroys itself on the next mouse click. Its destroy handler stops the looping
 * hint tween, invokes myClosedDelegate and drops the click listener. Clicks are only listened for
 * starting 100 ms after creation.
 */
using System;
using ni.events;
using ni.game.logic;
using ni.game.based.text;
using ni.ui;

namespace rescueteam.ui
{
	public class AnyClickWindow : UIWindowBase
	{
		/// <summary>
		/// Invoked from the destroy handler, whatever caused the window to be destroyed.
		/// </summary>
		public Action myClosedDelegate;

		private TextObjectTMP myClickToContinueText;
		private TextObjectTMP myText;

		private Tween myClickToContinueTextTween = null;
		private IListenerHolder myClickEventListener;

		private const int clickListenerDelayInMilliseconds = 100;

		protected override void onCreated()
		{
			base.onCreated ();

			myText = getChildByName<TextObjectTMP> ("Text");

			myClickToContinueText = getChildByName<TextObjectTMP> ("ClickToContinueText");
			myClickToContinueTextTween = new TweenMulti(TweenTextObjectAlpha.create(myClickToContinueText, false, 1f, 0f, 1f)).setLooped(true);

			MF.animator.addTween(myClickToContinueTextTween);

			// Clicks in the first 100 ms after creation are not heard. The listener is registered
			// only when this delayed job runs.
			GameLogic.Instance.globalTimer.CallDelayed(clickListenerDelayInMilliseconds, () => 
				{
					myClickEventListener = listenEvents<MouseClickEvent>((evt) =>
					{
						destroy ();
					});
				}, "ClickEventListenerDelayJob");

			addDestroyHandler (() => 
				{
					if (myClickToContinueTextTween != null)
					{
						MF.animator.removeTween (myClickToContinueTextTween);
						myClickToContinueTextTween.destroy (false);
					}

					if (myClosedDelegate != null)
					{
						myClosedDelegate.Invoke ();
					}

					if (myClickEventListener != null)
					{
						myClickEventListener.unlisten ();
					}
				});
		}

		public void setText(string text)
		{
			if (myText != null)
			{
				myText.setText (text);
			}
		}
	}
}
