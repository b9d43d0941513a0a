/*
 * Info popup for the lobby, with the tip3 background and the ArialBoldBrown23 title style. Its
 * single text is centered with a fit width of 200 and laid out right away. The popup is always
 * shown tilted by -5 degrees.
 */
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.ui;
using ni.utils.str;
using UnityEngine;

namespace rescueteam.ui
{
	public class LobbyInfoPopup : InfoPopupBase
	{
		Str myBackTexture = Str.create ("Textures/ui/lobby/tip3");
		private static readonly Str str_TitleTextStyle = Str.create ("ArialBoldBrown23");

		protected override void createControls ()
		{
			base.createControls ();

			myTitleHolder.Text.setFontStyle (str_TitleTextStyle);
		}

		public override void initialize(int showTimeout, int hideTimeout, float showTweenDuration)
		{
			initBackInfo (myBackTexture);
			// Indents inside the background are set before base.initialize runs.
			setHorizontalIndent (0.36f);
			setVerticalIndent (0.4f);

			base.initialize(showTimeout, hideTimeout, showTweenDuration);
		}

		public void setTexts(string text)
		{
			myTitleHolder.Text.myFitToWidth = 200;
			myTitleHolder.Text.setText(text);
			myTitleHolder.Text.setAlignment (NITextAlignmentOptions.Center);
			myTitleHolder.applyAlignment ();

			layout ();
		}

		/// <summary>
		/// Rotation is reset to zero before the base layout and the -5 degree tilt about z is
		/// reapplied afterward, so the layout is always computed on an unrotated popup.
		/// </summary>
		public override void layout ()
		{
			transform.localRotation = Quaternion.Euler(0, 0, 0);
			base.layout ();
			transform.localRotation = Quaternion.Euler(0, 0, -5);
		}
	}
}
