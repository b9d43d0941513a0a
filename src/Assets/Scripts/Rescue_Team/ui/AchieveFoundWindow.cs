/*
 * Pops up a notice for each newly earned achievement, taking them one at a time from
 * AchieveManager's show queue. An action-event listener creates a delayed job on the game timer
 * when gameplay starts or a showAchieveWindow action arrives. When that job runs and nothing else
 * is in the way, it either shows the next queued achievement or, if the queue is empty, kills
 * itself. showAchieve fills the texts and icon, pauses manuscript execution and arms a
 * global-timer job that calls cancelShow, which hides the window and resumes execution. The shown
 * flag and both job handles are static, so every instance shares them.
 */
using ni.camera;
using ni.events;
using ni.game.logic;
using ni.game.achievements;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.game.gameresources.events;
using ni.game.tutorial;
using ni.manuscript;
using ni.ui;
using ni.utils;
using ni.utils.str;
using UnityEngine;

namespace rescueteam.ui
{
	public class AchieveFoundWindow	: UIWindowBaseObject
	{
		/// <summary>
		/// Static, so the shown state is shared by every instance. showAchieve sets it and only
		/// cancelShow clears it, and while it is set the queue job will not show another
		/// achievement.
		/// </summary>
		private static bool isWindowShown;
		public Vector3 myPositionOffset = Vector3.zero;

		/// <summary>
		/// Handle of the queue job. While it is non-null, createShowJob makes no new job, so at
		/// most one such job is held at a time.
		/// </summary>
		private static Job myShowQueueJob;
		private static Job myCancelShowAchieveTooltipJob;

		private MeshAnimatorObject myAchieveIcon;
		private TextObjectTMP myCollectedAchievesText;
		private TextObjectTMP myAchieveName;
		private TextObjectTMP myAchieveDesc;
		private TextObjectTMP myClickToContinueText;
		/// <summary>
		/// The text authored in the scene is kept as a string.Format template with one argument.
		/// showAchieve fills it with the completed/total count, so it needs the original text and
		/// not the last formatted one.
		/// </summary>
		private string myCollectedString;

		private Tween myTween1 = null;
		private Tween myTween2 = null;
		private NIButtonMesh myOkButton = null;

		private IListenerHolder myActionEventListenerHolder;
		private Tween myClickToContinueTextTween = null;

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
				// The OK button closes the notice early through cancelShow, which also kills the
				// pending auto-hide job.
				myOkButton.addListener((btn) => {cancelShow ();});
			}

			myActionEventListenerHolder = GameLogic.Instance.eventManager.registerListener<ActionEvent>((evt) =>
				{
					string act = evt.ACTION;
					// gameplay:started kills any existing queue job before creating one, so the
					// job restarts with a fresh 2500 delay. showAchieveWindow only creates a job
					// if none is held.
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
						// Hiding on level completion is deferred through the global timer with
						// zero delay, so cancelShow runs from the timer rather than inside this
						// event dispatch.
						GameLogic.Instance.globalTimer.CallDelayed(0, () => { cancelShow (); }, "CancelShowAchieveFoundWindowJob");
					}
				});

			// destroyShowJob also nulls the static handle, so a later instance can create its own
			// queue job.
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
				// When the job runs, it does nothing while a notice, another top window or a
				// tutorial is showing. Otherwise an empty queue ends the job and clears its
				// handle, and a non-empty one hands the next achievement to showAchieve.
				myShowQueueJob = GameLogic.Instance.gameTimer.CallDelayed(2500, () =>
					{
						if (!isWindowShown
							&& !GameLogic.Instance.windowManager.isWindowOnTop()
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
			GameLogic.Instance.gameTimer.kill(myShowQueueJob);
			myShowQueueJob = null;
		}

		protected override void onShow()
		{
			transform.localScale = new Vector3 (0.6f, 0.6f, transform.localScale.z);
			RendererUtility.moveLayerHeight(transform, -0.3f);

			if (myTween1 == null)
			{
				// Built once and restarted on every show. The scale eases out from 0.6 to an
				// overshoot of 1.06, then eases in back to 1.
				myTween1 = new TweenMulti (new Tween[] {
					new TFloat (0.5f, 0.6f, 1.06f, TweenFunctions.outQuad, (value) => {
							float val = (float)value;
							transform.localScale = new Vector3 (val, val, transform.localScale.z);
						}),
						new TFloat (0.1f, 1.06f, 1f, TweenFunctions.inQuad, (value) => {
							float val = (float)value;
							transform.localScale = new Vector3 (val, val, transform.localScale.z);
						})
					});
			}

			myTween1.start ();
			MF.animator.addTween (myTween1);

			if (myTween2 == null)
			{
				// Slides the window from 0.3 below myPositionOffset up to the offset itself, so
				// the public offset sets the resting position.
				myTween2 = new TFloat (0.5f, -0.3f, 0, null, (value) => {
						transform.localPosition = new Vector3 (myPositionOffset.x, myPositionOffset.y + (float)value, myPositionOffset.z);
					});
			}

			myTween2.start ();
			MF.animator.addTween (myTween2);

			if (myClickToContinueText != null)
			{
				if (myClickToContinueTextTween == null)
				{
					myClickToContinueTextTween = new TweenMulti(TweenTextObjectAlpha.create(myClickToContinueText, false, 1f, 0f, 1f)).setLooped(true);
				}
				MF.animator.addTween(myClickToContinueTextTween);
			}
		}

		/// <summary>
		/// Tweens are removed from the animator but not destroyed, so the next onShow can restart
		/// them.
		/// </summary>
		protected override void onHide()
		{
			if (myTween1 != null)
			{
				MF.animator.removeTween (myTween1);
			}
			if (myTween2 != null)
			{
				MF.animator.removeTween (myTween2);
			}
			if (myClickToContinueTextTween != null)
			{
				MF.animator.removeTween (myClickToContinueTextTween);
			}

			if (myOkButton != null)
			{
				myOkButton.setEnabled (true);
			}
		}

		public void showAchieve(Achieve achieve)
		{
			// Manuscript execution stays off from here until cancelShow turns it back on.
			ManuscriptEngine.allowExecution (false);

			myAchieveName.setText (achieve.getNameKey());
			myAchieveDesc.setText (achieve.getDescriptionKey());
			float nameHeight = myAchieveName.getTextHeight ();
			// The description sits under the name at minus (name height + lineSpacing). For
			// example, a name 0.2 tall puts it at y = -0.21.
			myAchieveDesc.transform.localPosition = new Vector3 (0, - nameHeight - lineSpacing, -0.01f);

			if (myCollectedAchievesText != null)
			{
				// With 3 of 20 achievements done, the template receives "3/20".
				myCollectedAchievesText.setTextAsIs 
					(string.Format (myCollectedString,
						(AchieveManager.getCompletedAchievesCount ().ToString() + "/" + AchieveManager.getAchievesCount ().ToString())));
			}

			if (myAchieveIcon != null)
			{
				myAchieveIcon.setMesh(achieve.getIcon());
			}

			GameLogic.Instance.soundManager.play ("achiev_recieved", false, 8, false);
			
			showNow();
			isWindowShown = true;

			// Any earlier auto-hide job is killed first, so only the newest one can hide the
			// window. Its delay is the value A.d.C returns for timeToShowAchieveFoundPopup.
			if (myCancelShowAchieveTooltipJob != null)
			{
				GameLogic.Instance.globalTimer.kill(myCancelShowAchieveTooltipJob);
			}
			myCancelShowAchieveTooltipJob = GameLogic.Instance.globalTimer.CallDelayed(A.d.C("timeToShowAchieveFoundPopup"), () => { cancelShow(); }, "CancelShowAchieveTooltipJob");
		}

		/// <summary>
		/// Does nothing unless a notice is shown, so the OK button, the auto-hide job and the
		/// level-complete handler can all call it safely in any order. It kills the auto-hide job,
		/// hides the window, clears the shared flag, turns off modal mode and resumes manuscript
		/// execution.
		/// </summary>
		public void cancelShow()
		{
			if (isWindowShown)
			{
				if (myCancelShowAchieveTooltipJob != null)
				{
					GameLogic.Instance.globalTimer.kill(myCancelShowAchieveTooltipJob);
					myCancelShowAchieveTooltipJob = null;
				}

				hideNow ();
				isWindowShown = false;

				GameLogic.Instance.windowManager.setModalWindow (false);
				ManuscriptEngine.allowExecution (true);
			}
		}
	}
}
