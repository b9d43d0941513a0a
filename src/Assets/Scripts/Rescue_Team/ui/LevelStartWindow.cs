/*
 * Makes the window's StartButton, if it has one, hide the window at once when pressed.
 */
using ni.ui;

namespace rescueteam.ui
{
	public class LevelStartWindow : UIWindowBaseObject
	{
		protected override void onCreated()
		{
			base.onCreated();

			NIButtonMesh startButton = getChildByName<NIButtonMesh>("StartButton");
			if (startButton != null)
			{
				startButton.addListener((btn) => { hideNow(); });
			}
		}
	}
}
