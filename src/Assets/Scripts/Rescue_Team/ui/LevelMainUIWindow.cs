using ni.ui;

namespace rescueteam.ui
{
	// the level's own controls, shown while a level is played
	public class LevelMainUIWindow : UIWindowBaseObject
	{
		public void showUI(bool isShow)
		{
			if (isShow) showNow(); else if (isActive()) hideNow();
		}

		public void toggleShowUI()
		{
			showUI(!isActive());
		}
	}
}
