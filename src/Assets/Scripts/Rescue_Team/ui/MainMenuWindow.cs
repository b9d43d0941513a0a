/*
 * Shows the user name as given in the main menu's UserName text; the fabric creates this window
 * type.
 */
using ni.game.based;
using ni.ui;
using ni.utils.str;

namespace rescueteam.ui
{
	public class MainMenuWindow : UIWindowBase
	{
		public void setUserName(Str userName)
		{
			setTextAsIs("UserName", userName.String);
		}
	}

	public class MainMenuWindowFabric : IWindowFabric
	{
		public UIWindowBaseObject createWindow()
		{
			return BaseObject.createObject<MainMenuWindow>();
		}
	}
}
