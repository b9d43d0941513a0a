/*
 * Shows a modal window when a rare plant or animal is collected. CollectibleFoundWindow listens
 * for CollectibleFoundEvent, the small event type at the end that carries the collectible's name
 * and a plant flag. On each event it picks a title, an icon scaled to fit a 1.5 box and a
 * description key from that name, pauses manuscript execution and shows itself. cancelShow, run by
 * the OK button or shortly after a level completes, hides the window and restores modal mode and
 * execution. The shared static flag keeps a second event from replacing a notice that is already
 * shown.
 */
using ni.events;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.game.gameresources.events;
using ni.game.logic;
using ni.game.tutorial;
using ni.manuscript;
using ni.ui;
using ni.utils.str;
using UnityEngine;
using rescueteam.logic;

namespace rescueteam.ui
{
	public class CollectibleFoundWindow	: UIWindowBaseObject
	{
		/// <summary>
		/// Static, so one shown notice blocks the others across all instances until cancelShow
		/// clears it.
		/// </summary>
		public static bool isWindowShown;

		public Vector3 myPositionOffset = Vector3.zero;

		private Tween myTween1 = null;
		private Tween myTween2 = null;
		private NIButtonMesh myOkButton = null;

		private IListenerHolder myActionEventListenerHolder;
		private IListenerHolder myCollectibleFoundEventListenerHolder;

		protected override void onCreated()
		{
			base.onCreated();

			myActionEventListenerHolder = GameLogic.Instance.eventManager.registerListener<ActionEvent>((evt) =>
				{
					string act = evt.ACTION;
					if (act == "levelCompleted")
					{
						// Deferred through the global timer with zero delay, so cancelShow runs
						// from the timer rather than inside this event dispatch.
						GameLogic.Instance.globalTimer.CallDelayed(0, () => { cancelShow(); }, "CancelShowCraftCompleteWindowJob");
					}
				});

			myCollectibleFoundEventListenerHolder = GameLogic.Instance.eventManager.registerListener<CollectibleFoundEvent>((CollectibleFoundEvent evt) =>
				{
					// Events that arrive while a notice, another top window or a tutorial is
					// showing are dropped, not queued.
					if (!isWindowShown 
						&& !GameLogic.Instance.windowManager.isWindowOnTop()
						&& !TutorialManager.isTutorialActive())
					{
						ManuscriptEngine.allowExecution(false);
						GameLogic.Instance.windowManager.setModalWindow(true);

						TextObjectTMP titleText = getChildByName<TextObjectTMP>("WindowTitleText");
						// myIsPlant picks between the rare plant and rare animal title keys.
						if (evt.myIsPlant)
						{
							titleText.setText("%rare_plant_found%");
						}
						else
						{
							titleText.setText("%rare_animal_found%");
						}

						MeshAnimatorObject icon = getChildByName<MeshAnimatorObject>("Icon");
						Str iconName = RescueTeamLogicHelper.getCollectibleImage(evt.myCollectibleName);
						icon.setMesh(iconName);
						Vector3 aabbSize = icon.getAABBSize ();
						// The icon is scaled so its larger side fills 1.5. For example, a 3×2 box
						// gives k = min(0.5, 0.75) = 0.5, so the icon ends at 1.5×1.
						float k = Mathf.Min (1.5f / aabbSize.x, 1.5f/aabbSize.y);
						icon.transform.localScale=new Vector3(k,k,1f);

						TextObjectTMP descriptionText = getChildByName<TextObjectTMP>("TitleText");
						myOkButton = getChildByName<NIButtonMesh>("OkButton");
						// The collectible's name, wrapped in %, is used as the description text
						// key.
						descriptionText.setText("%" + evt.myCollectibleName + "%");
						if (myOkButton != null)
						{
							// Clears earlier listeners before adding one, since this runs for
							// every accepted event.
							myOkButton.removeAllListeners();
							myOkButton.addListener((btn) => { cancelShow(); });
						}

						showNow();
						isWindowShown = true;
					}
				});

			addDestroyHandler(() =>
				{
					if (myTween1 != null)
					{
						myTween1.destroy(false);
					}
					if (myTween2 != null)
					{
						myTween2.destroy(false);
					}

					myActionEventListenerHolder.unlisten();
					myCollectibleFoundEventListenerHolder.unlisten();
				});
		}

		/// <summary>
		/// Fills Icon0 to Icon2 from the first three part names and Icon3 from the result name.
		/// Missing children are skipped, but myPartNames must hold at least three entries.
		/// </summary>
		private void setupIconsForThree(DisplayObject chosenOne, CraftCompletedEvent evt)
		{
			MeshAnimatorObject icon = chosenOne.getChildByName<MeshAnimatorObject>("Icon0");
			if (icon != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myPartNames[0].toStr());
				icon.setMesh(iconName);
			}

			MeshAnimatorObject icon1 = chosenOne.getChildByName<MeshAnimatorObject>("Icon1");
			if (icon1 != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myPartNames[1].toStr());
				icon1.setMesh(iconName);
			}

			MeshAnimatorObject icon2 = chosenOne.getChildByName<MeshAnimatorObject>("Icon2");
			if (icon2 != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myPartNames[2].toStr());
				icon2.setMesh(iconName);
			}

			MeshAnimatorObject icon3 = chosenOne.getChildByName<MeshAnimatorObject>("Icon3");
			if (icon3 != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myResultName);
				icon3.setMesh(iconName);
			}
		}

		/// <summary>
		/// Same as setupIconsForThree with four parts: Icon0 to Icon3 come from the first four part
		/// names and Icon4 from the result name.
		/// </summary>
		private void setupIconsForFour(DisplayObject chosenOne, CraftCompletedEvent evt)
		{
			MeshAnimatorObject icon = chosenOne.getChildByName<MeshAnimatorObject>("Icon0");
			if (icon != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myPartNames[0].toStr());
				icon.setMesh(iconName);
			}

			MeshAnimatorObject icon1 = chosenOne.getChildByName<MeshAnimatorObject>("Icon1");
			if (icon1 != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myPartNames[1].toStr());
				icon1.setMesh(iconName);
			}

			MeshAnimatorObject icon2 = chosenOne.getChildByName<MeshAnimatorObject>("Icon2");
			if (icon2 != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myPartNames[2].toStr());
				icon2.setMesh(iconName);
			}

			MeshAnimatorObject icon3 = chosenOne.getChildByName<MeshAnimatorObject>("Icon3");
			if (icon3 != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myPartNames[3].toStr());
				icon3.setMesh(iconName);
			}

			MeshAnimatorObject icon4 = chosenOne.getChildByName<MeshAnimatorObject>("Icon4");
			if (icon4 != null)
			{
				Str iconName = LogicHelper.getIcon2Name(evt.myResultName);
				icon4.setMesh(iconName);
			}

		}

		protected override void onShow()
		{
			// Starts at 0.6 scale, then tweens to 1.06 and settles at 1. It also slides up from
			// 0.3 below myPositionOffset. The tweens are built once and restarted on each show.
			transform.localScale = new Vector3 (0.6f, 0.6f, transform.localScale.z);
			RendererUtility.moveLayerHeight(transform, -0.3f);

			if (myTween1 == null)
			{
				myTween1 = new TweenMulti (new Tween[] {
					new TFloat (0.5f, 0.6f, 1.06f, TweenFunctions.outQuad, (value) => {
						float val = (float) value;
						transform.localScale = new Vector3 (val, val, transform.localScale.z);
					}),
					new TFloat (0.1f, 1.06f, 1f, TweenFunctions.inQuad, (value) => {
						float val = (float) value;
						transform.localScale = new Vector3 (val, val, transform.localScale.z);
					})
				});
			}

			myTween1.start ();
			MF.animator.addTween (myTween1);

			if (myTween2 == null)
			{
				myTween2 = new TFloat (0.5f, -0.3f, 0, null, (value) => {
					transform.localPosition = new Vector3(myPositionOffset.x, myPositionOffset.y + (float) value, myPositionOffset.z);
				});
			}

			myTween2.start ();
			MF.animator.addTween (myTween2);
		}

		/// <summary>
		/// Tweens are only removed here so onShow can restart them. The destroy handler is what
		/// destroys them.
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

			if (myOkButton != null)
			{
				myOkButton.setEnabled (true);
			}
		}

		/// <summary>
		/// Acts only while shown: hides the window, clears the shared flag, ends modal mode and
		/// resumes manuscript execution.
		/// </summary>
		public void cancelShow()
		{
			if (isWindowShown)
			{
				hideNow ();
				isWindowShown = false;

				GameLogic.Instance.windowManager.setModalWindow (false);
				ManuscriptEngine.allowExecution (true);
			}
		}
	}

	/// <summary>
	/// Event carrying the collectible's name, used for its icon and its description key, and
	/// whether it is a plant or an animal.
	/// </summary>
	public class CollectibleFoundEvent : AbstractEvent
	{
		public Str myCollectibleName;
		public bool myIsPlant;

		public CollectibleFoundEvent(Str collectibleName, bool isPlant)
		{
			myCollectibleName = collectibleName;
			myIsPlant = isPlant;
		}
	}
}
