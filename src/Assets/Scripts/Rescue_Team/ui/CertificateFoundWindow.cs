/*
 * Shows a certificate window when specific levels are completed. An action listener maps the
 * finished level's number to an index from 0 to 6. showItem then uses that index to pick a title
 * key, a description key, an icon and a mini-icon, pauses manuscript execution and makes the
 * window modal. The OK button's cancelShow reverses all of that. onShow and onHide run the same
 * pop-in scale and slide tweens as the other found windows.
 */
using System.Collections.Generic;
using ni.events;
using ni.game.logic;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.game.gameresources.events;
using ni.game.tutorial;
using ni.manuscript;
using ni.ui;
using ni.utils.str;
using UnityEngine;

namespace rescueteam.ui
{
	public class CertificateFoundWindow	: UIWindowBaseObject
	{
		/// <summary>
		/// Public and static, so the shown state is shared by all instances and readable from
		/// outside.
		/// </summary>
		public static bool isWindowShown = false;
		public Vector3 myPositionOffset = Vector3.zero;

		private Tween myTween1 = null;
		private Tween myTween2 = null;
		private NIButtonMesh myOkButton = null;

		private IListenerHolder myActionEventListenerHolder;
		private IListenerHolder myCollectibleFoundEventListenerHolder;

		/// <summary>
		/// Both lists are indexed by getItemIndex's result, so each needs one entry per level case,
		/// seven in all.
		/// </summary>
		private static List<Str> iconList = new List<Str>() 
		{
			Str.create("icocertificateground"),
			Str.create("icocertificateelectro"),
			Str.create("icocertificateground"),
			Str.create("icocertificateground"),
			Str.create("icocertificateground"),
			Str.create("icocertificatewater"),
			Str.create("icocertificateall")
		};

		private static List<Str> miniIconList = new List<Str>()
		{
			Str.create("icocertificateachi07"),
			Str.create("icocertificateachi05"),
			Str.create("icocertificateachi03"),
			Str.create("icocertificateachi02"),
			Str.create("icocertificateachi04"),
			Str.create("icocertificateachi01"),
			Str.create("icocertificateachi06")
		};

		protected override void onCreated()
		{
			base.onCreated();

			myActionEventListenerHolder = GameLogic.Instance.eventManager.registerListener<ActionEvent>((ActionEvent evt) =>
				{
					// Levels without a certificate map to -1 and show nothing.
					if (evt.ACTION == "levelCompleted")
					{
						int itemIndex = getItemIndex();
						if (itemIndex >= 0)
						{
							showItem(itemIndex);
						}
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

				if (myCollectibleFoundEventListenerHolder != null)
				{
					myCollectibleFoundEventListenerHolder.unlisten();
				}
			});
		}

		private void showItem(int itemIndex)
		{
			// The window is skipped, not queued, if a certificate is already up, another window is
			// on top or a tutorial is running.
			if (!isWindowShown
			    && !GameLogic.Instance.windowManager.isWindowOnTop()
			    && !TutorialManager.isTutorialActive())
			{
				ManuscriptEngine.allowExecution(false);
				GameLogic.Instance.windowManager.setModalWindow(true);

				TextObjectTMP titleText = getChildByName<TextObjectTMP>("WindowTitleText");
				// Keys use a 1-based number: index 2 gives %sert_bug3% here and %sert_bug3_desc%
				// for the description.
				titleText.setText("%sert_bug" + (itemIndex + 1) + "%");

				MeshAnimatorObject icon = getChildByName<MeshAnimatorObject>("Icon");
				// For index 2 (level 56), this gives icocertificateground and
				// icocertificateachi03.
				Str iconName = iconList[itemIndex];
				icon.setMesh(iconName);

				MeshAnimatorObject miniIcon = getChildByName<MeshAnimatorObject>("MiniIcon");
				Str miniName = miniIconList[itemIndex];
				miniIcon.setMesh(miniName);

				TextObjectTMP descriptionText = getChildByName<TextObjectTMP>("TitleText");
				myOkButton = getChildByName<NIButtonMesh>("OkButton");
				descriptionText.setText("%sert_bug" + (itemIndex + 1) + "_desc%");
				if (myOkButton != null)
				{
					myOkButton.addListener((btn) => { cancelShow(); });
				}

				showNow();
				isWindowShown = true;
			}
		}

		/// <summary>
		/// Returns -1 when there is no level object or the level number matches no case.
		/// </summary>
		private int getItemIndex()
		{
			LevelObject levelObject = LevelObject.getLevelObject();
			if (levelObject != null)
			{
				switch (levelObject.getLevelNum())
				{
					case 51: return 0;
					case 54: return 1;
					case 56: return 2;
					case 58: return 3;
					case 61: return 4;
					case 63: return 5;
					case 65: return 6;
				}
			}

			return -1;
		}

		protected override void onShow()
		{
			transform.localScale = new Vector3 (0.6f, 0.6f, transform.localScale.z);
			#pragma warning disable
			RendererUtility.moveLayerHeight(transform, -0.3f);
			#pragma warning restore
			if (myTween1 == null)
			{
				// Built once and replayed on each show: scale 0.6 to 1.06 easing out, then to 1
				// easing in.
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
				// Slides from 0.3 below myPositionOffset up to it.
				myTween2 = new TFloat (0.5f, -0.3f, 0, null, (value) => {
							transform.localPosition = new Vector3(myPositionOffset.x, myPositionOffset.y + (float) value, myPositionOffset.z);
						});
			}

			myTween2.start ();
			MF.animator.addTween (myTween2);
		}

		/// <summary>
		/// Tweens are only removed from the animator so onShow can restart them. They are destroyed
		/// in the destroy handler.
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
}
