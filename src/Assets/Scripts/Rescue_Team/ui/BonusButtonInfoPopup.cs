/*
 * Info popup for a bonus button. It uses the messagebarbg2 background and the
 * BrushtypeSemiboldBoldYellow31_OutlineDarkRed title style, and shows one text set through
 * setTexts. The background is given to initBackInfo before base.initialize runs.
 */
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.ui;
using ni.utils.str;
using UnityEngine;

namespace rescueteam.ui
{
	public class BonusButtonInfoPopup : InfoPopupBase
	{
		Str myBackTexture = Str.create ("Textures/ui/level/messagebarbg2");
		private static readonly Str str_TitleTextStyle = Str.create ("BrushtypeSemiboldBoldYellow31_OutlineDarkRed");

		protected override void createControls ()
		{
			base.createControls ();

			myTitleHolder.Text.setFontStyle (str_TitleTextStyle);
		}

		public override void initialize(int showTimeout, int hideTimeout, float showTweenDuration)
		{
			initBackInfo (myBackTexture);

			base.initialize(showTimeout, hideTimeout, showTweenDuration);
		}

		public void setTexts(string text)
		{
			myTitleHolder.Text.setText(text);
		}
	}
}
