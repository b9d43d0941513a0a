using ni.achievements;
using ni.camera;
using ni.commands;
using ni.commands.managing;
using ni.events;
using ni.game.achievements;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.game.gameresources.events;
using ni.game.tutorial;
using ni.manuscript;
using ni.ui;
using ni.ui.windows;
using ni.utils;
using ni.utils.str;
using ScottGarland;
using UnityEngine;
using TMPro;

namespace rescueteam.ui
{
	public class AchieveFoundWindow	: UIWindowBaseObject
	{
		private static bool isWindowShown;
		public Vector3 myPositionOffset = Vector3.zero;

		private static JobHandle myShowQueueJob;
		private static JobHandle myCancelShowAchieveTooltipJob;

		private MeshAnimatorObject myAchieveIcon;
		private TextObjectTMP myCollectedAchievesText;
		private TextObjectTMP myAchieveName;
		private TextObjectTMP myAchieveDesc;
		private TextObjectTMP myClickToContinueText;
		private string myCollectedString;

		private ITween myTween1 = null;
		private ITween myTween2 = null;
		private NIButtonMesh myOkButton = null;

		private IListenerHolder myActionEventListenerHolder;
		private ITween myClickToContinueTextTween = null;

		private const float lineSpacing = 0.01f;

		protected override void onCreated()
		{
			base.onCreated();

			myAchieveName = getChildByName<TextObjectTMP>("AchieveName");
			myAchieveDesc = getChildByName<TextObjectTMP>("AchieveDesc");

			myAchieveIcon = getChildByName<MeshAnimatorObject>("AchieveIcon");
			myCollectedAchievesText = getChildByName<TextObjectTMP>("CollectedAchievesText");
			if (myCollectedAchievesText != null)
			{
				myCollectedString = myCollectedAchievesText.getText();
			}
			myClickToContinueText = getChildByName<TextObjectTMP>("ClickToContinueText");

			myOkButton = getChildByName<NIButtonMesh>("OkButton");

			if (myOkButton != null)
			{
				myOkButton.addListener((btn) => {cancelShow ();});
			}

			myActionEventListenerHolder = Ref.events.registerListener<ActionEvent>((evt) =>
				{
					string act = evt.ACTION;
					if (act == "gameplay:started")
						{
							destroyShowJob();
							createShowJob();
						}
					else if (act == "showAchieveWindow")
					{
						createShowJob();
					}
					else if (act == "levelCompleted")
					{
						Ref.commander.post (0, () => { cancelShow (); }, "CancelShowAchieveFoundWindowJob", false, 0);
					}
				});

			addDestroyHandler(()=>{

				if (myTween1 != null)
				{
					myTween1.destroy (false);
				}
				if (myTween2 != null)
				{
					myTween2.destroy (false);
				}

				myActionEventListenerHolder.unlisten ();
				destroyShowJob();
			});
		}

		private void createShowJob()
		{
			if (myShowQueueJob == null)
			{
				myShowQueueJob = Ref.scheduler.post(2500, () =>
					{
						if (!isWindowShown
							&& !Info.UI.isWindowOnTop()
							&& !TutorialManager.isTutorialActive())
						{
							if (AchieveManager.isShowQueueEmpty())
							{
								destroyShowJob();
							}
							else
							{
								showAchieve (AchieveManager.getAchieveToShow ());
							}
						}
					}, "ShowAchievesQueueJob", true, 0);
			}
		}

		private void destroyShowJob()
		{
			Ref.scheduler.cancel(myShowQueueJob);
			myShowQueueJob = null;
		}

		protected override void onShow()
		{
			transform.localScale = new Vector3 (0.6f, 0.6f, transform.localScale.z);
			RendererUtility.moveLayerHeight(transform, -0.3f);

			if (myTween1 == null)
			{
				myTween1 = new TweenMulti (new ITween[] {
					new TweenFloat (0.5f, 0.6f, 1.06f, OutQuad.ease, (value) => {
							float val = (float)value;
							transform.localScale = new Vector3 (val, val, transform.localScale.z);
						}),
						new TweenFloat (0.1f, 1.06f, 1f, InQuad.ease, (value) => {
							float val = (float)value;
							transform.localScale = new Vector3 (val, val, transform.localScale.z);
						})
					});
			}

			myTween1.start ();
			TweenN.add (myTween1);

			if (myTween2 == null)
			{
				myTween2 = new TweenFloat (0.5f, -0.3f, 0, null, (value) => {
						transform.localPosition = new Vector3 (myPositionOffset.x, myPositionOffset.y + (float)value, myPositionOffset.z);
					});
			}

			myTween2.start ();
			TweenN.add (myTween2);

			if (myClickToContinueText != null)
			{
				if (myClickToContinueTextTween == null)
				{
					myClickToContinueTextTween = new TweenMulti(TweenTextObjectAlpha.create(myClickToContinueText, false, 1f, 0f, 1f)).setLooped(true);
				}
				TweenN.add(myClickToContinueTextTween);
			}
		}

		protected override void onHide()
		{
			if (myTween1 != null)
			{
				TweenN.remove (myTween1);
			}
			if (myTween2 != null)
			{
				TweenN.remove (myTween2);
			}
			if (myClickToContinueTextTween != null)
			{
				TweenN.remove (myClickToContinueTextTween);
			}

			if (myOkButton != null)
			{
				myOkButton.setEnabled (true);
			}
		}

		public void showAchieve(Achieve achieve)
		{
			ManuscriptEngine.allowExecution (false);

			myAchieveName.setText (achieve.getNameKey());
			myAchieveDesc.setText (achieve.getDescriptionKey());
			float nameHeight = myAchieveName.getTextHeight ();
			myAchieveDesc.transform.localPosition = new Vector3 (0, - nameHeight - lineSpacing, -0.01f);

			if (myCollectedAchievesText != null)
			{
				myCollectedAchievesText.setTextAsIs 
					(string.Format (myCollectedString,
						(AchieveManager.getCompletedAchievesCount ().ToString() + "/" + AchieveManager.getAchievesCount ().ToString())));
			}

			if (myAchieveIcon != null)
			{
				myAchieveIcon.setMesh(achieve.getIcon());
			}

			Ref.sound.play ("achiev_recieved", false, 8, false);
			
			showNow();
			isWindowShown = true;

			if (myCancelShowAchieveTooltipJob != null)
			{
				Ref.commander.cancel(myCancelShowAchieveTooltipJob);
			}
			myCancelShowAchieveTooltipJob = Ref.commander.post(GameSettings.getAchieveTooltipShowTime(), () => { cancelShow(); }, "CancelShowAchieveTooltipJob", false, 0);
		}

		public void cancelShow()
		{
			if (isWindowShown)
			{
				if (myCancelShowAchieveTooltipJob != null)
				{
					Ref.commander.cancel(myCancelShowAchieveTooltipJob);
					myCancelShowAchieveTooltipJob = null;
				}

				hideNow ();
				isWindowShown = false;

				Info.UI.setModalWindow (false);
				ManuscriptEngine.allowExecution (true);
			}
		}
	}
}
