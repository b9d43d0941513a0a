using System;
using ni.commands;
using ni.commands.managing;
using ni.events;
using ni.game.based.text;
using ni.ui;
using ni.ui.windows;
using TMPro;
using ScottGarland;

namespace rescueteam.ui
{
	public class AnyClickWindow : UIWindowBase
	{
		public Action myClosedDelegate;

		private TextObjectTMP myClickToContinueText;
		private TextObjectTMP myText;

		private ITween myClickToContinueTextTween = null;
		private IListenerHolder myClickEventListener;

		private const int clickListenerDelayInMilliseconds = 100;

		protected override void onCreated()
		{
			base.onCreated ();

			myText = getChildByName<TextObjectTMP> ("Text");

			myClickToContinueText = getChildByName<TextObjectTMP> ("ClickToContinueText");
			myClickToContinueTextTween = new TweenMulti(TweenTextObjectAlpha.create(myClickToContinueText, false, 1f, 0f, 1f)).setLooped(true);

			TweenN.add(myClickToContinueTextTween);

			Ref.commander.post (clickListenerDelayInMilliseconds, () => 
				{
					myClickEventListener = listenEvents<MouseClickEvent>((evt) =>
					{
						destroy ();
					});
				}, "ClickEventListenerDelayJob", false, 0);

			addDestroyHandler (() => 
				{
					if (myClickToContinueTextTween != null)
					{
						TweenN.remove (myClickToContinueTextTween);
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
