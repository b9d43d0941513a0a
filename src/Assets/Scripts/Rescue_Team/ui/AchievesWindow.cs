/*
 * Shows a scrolling list of every achievement with its name, description, icon and completed
 * checkbox, plus a completed/total count. onCreated looks up the slider and the count text, then
 * setup gives the slider's grid container the item count and a callback. The container calls that
 * callback for each achievement id to fill and lay out one row.
 */
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.ui;
using ni.game.achievements;
using ni.utils.str;
using ni.camera;

namespace rescueteam.ui
{
	public class AchievesWindow	: UIWindowBase
	{
		private const float lineSpacing = 0.03f;

		private NISlideAreaNew mySlider;
		private TextObjectTMP myCollectedText;

		protected override void onCreated()
		{
			base.onCreated();

			mySlider = getChildByName<NISlideAreaNew> ("NISlideAreaNew");

			myCollectedText = getChildByName<TextObjectTMP> ("CollectedText");

			setup ();
		}

		private void setup()
		{
			IGridLayout contentContainer = mySlider.getContentContainer ();
			contentContainer.setGridItemTemplate ("Data/Windows/AchievesBoxItem");
			contentContainer.setParameters (1, 0, 0, 0);
			contentContainer.setup(
				(uint)AchieveManager.getAchievesCount(),
				(int id, ni.ui.IWindowControl item) => 
				{
					// Called per grid item with its id. An id with no achievement gets a plain "is
					// not defined" text instead of localized keys, and its icon and checkbox are
					// left untouched.
					Achieve achieve = ni.game.achievements.AchieveManager.getAchieve (id);

					BaseObject baseObject = (BaseObject)item;
					MeshAnimatorObject achieveLogo = baseObject.getChildByName<MeshAnimatorObject> ("achieveLogo");
					TextObjectTMP achieveName = baseObject.getChildByName<TextObjectTMP> ("achieveName");
					TextObjectTMP achieveDesc = baseObject.getChildByName<TextObjectTMP> ("achieveDesc");
					NICheckboxMesh achieveCheckbox = baseObject.getChildByName<NICheckboxMesh> ("achieveCheckbox");

					if (achieve != null)
					{
						achieveName.setText (achieve.getNameKey ());
						achieveDesc.setText (achieve.getDescriptionKey ());
						float nameHeight = achieveName.getTextHeight ();
						float descHeight = achieveDesc.getTextHeight ();
						// The name and description are centered as one block. For a name 0.2 tall
						// and a description 0.4 tall, height = 0.63, the name goes to y = 0.315 -
						// 0.1 = 0.215 and the description to y = -0.1 - 0.03 = -0.13.
						float height = nameHeight + descHeight + lineSpacing;
						achieveName.transform.localPosition = achieveName.transform.localPosition.withY ( height/2 - nameHeight/2);
						achieveDesc.transform.localPosition = new UnityEngine.Vector3 (0, - nameHeight/2 - lineSpacing, -0.01f);

						if (achieveLogo != null)
						{
							// Uncompleted achievements show the achico0 mesh in place of their own
							// icon.
							achieveLogo.setMesh (achieve.getCompleted () ? achieve.getIcon() : Str.create ("achico0"));
							correctStencilMask(achieveLogo.myMeshAnimator);
						}

						if (achieveCheckbox != null)
						{
							achieveCheckbox.setChecked (achieve.getCompleted ());
							correctStencilMask(achieveCheckbox.myMeshAnimator);
						}
					}
					else
					{
						achieveName.setTextAsIs ("Achieve"+id+" is not defined");
						achieveDesc.setTextAsIs ("Achieve"+id+" is not defined");
					}
				}
			);

			int achievesCount = AchieveManager.getAchievesCount ();
			// An empty CollectedText gets just the count. Otherwise its text is used as a
			// string.Format template for the count.
			if (string.IsNullOrEmpty(myCollectedText.getText()))
			{
				myCollectedText.setText (AchieveManager.getCompletedAchievesCount ().ToString() + "/" + achievesCount.ToString());
			}
			else
			{
				myCollectedText.setText (string.Format (myCollectedText.getText (), (AchieveManager.getCompletedAchievesCount ().ToString() + "/" + achievesCount.ToString())));
			}

			mySlider.setContentPosition (0);

			// The wheel step is 3/(2*count), for example 0.075 for 20 achievements. With no
			// achievements the float division would give infinity, so the step is left unset.
			if (achievesCount > 0)
			{
				mySlider.setWheelStep (3f/(2*achievesCount));
			}
		}

		/// <summary>
		/// Writes stencil mask 255 and compare value 3 to the renderer holder, then calls
		/// updateShader so the new values take effect for each row's icon and checkbox.
		/// </summary>
		private static void correctStencilMask(ni.animation.mesh.MeshAnimator meshAnimator)
		{
			meshAnimator.rendererHolder.StencilMask = 255;
			meshAnimator.rendererHolder.StencilComp = 3;
			meshAnimator.rendererHolder.updateShader ();
		}

		protected override void setBackButtonPosition()
		{
			RescueTeamUIHelper.setLeftBottomButtonPosition(myBackButtonMesh);
		}

		protected override void setLogoPosition()
		{
			// On screens of 4:3 or narrower the logo is hidden. Otherwise it is shown at the
			// small-logo position.
			if (CameraUtils.isCurrentAspect_4x3_OrLess())
			{
				myLogo.setActive (false);
			}
			else
			{
				myLogo.setActive (true);

				RescueTeamUIHelper.setSmallLogoPosition(myLogo);
			}
		}
	}
}
