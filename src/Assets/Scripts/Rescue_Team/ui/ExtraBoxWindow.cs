/*
 * Wires the extras box's buttons when the window is created. The biography and FBI file buttons
 * each open a fogged system window from a data path with a fabric fade tween, and set it up with
 * A.d.C of their min-index key. The level guide button opens its window set up with 1.
 */
using ni.game.based;
using ni.game.logic;
using ni.ui;
using ni.utils.str;
using rescueteam.ui.extra;

namespace rescueteam.ui
{
	// the extras box: its buttons open the extras at their first item
	public class ExtraBoxWindow : UIWindowBase
	{
		private static readonly Str str_DataWindows_ExtraBoxPersonBiography = Str.create("Data/Windows/ExtraBoxPersonBiography");
		private static readonly Str str_DataWindows_ExtraBoxFbiFile = Str.create("Data/Windows/ExtraBoxFbiFile");

		protected override void onCreated()
		{
			base.onCreated();
			// The ?. call skips any button the window lacks, so the remaining buttons still get
			// wired.
			getChildByName<NIButtonMesh>("BiographyButton")?.addListener(b =>
				GameLogic.Instance.windowManager.openWindowWithFog<PersonBiographyWindow>(
					str_DataWindows_ExtraBoxPersonBiography, WindowType.System, UI.tweenFabricFade).setup(A.d.C("personBiographyMinIndex")));
			getChildByName<NIButtonMesh>("FbiFilesButton")?.addListener(b =>
				GameLogic.Instance.windowManager.openWindowWithFog<FbiFileWindow>(
					str_DataWindows_ExtraBoxFbiFile, WindowType.System, UI.tweenFabricFade).setup(A.d.C("fbiFilesMinIndex")));
			getChildByName<NIButtonMesh>("LevelGuideButton")?.addListener(b => LevelGuideWindow.openWindow().setup(1));
		}
	}
}
