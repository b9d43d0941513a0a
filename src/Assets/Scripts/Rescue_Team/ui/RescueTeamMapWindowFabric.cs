/*
 * Fabric for the map window, which creates a plain base window.
 */
using ni.game.based;
using ni.ui;

namespace rescueteam.ui
{
	public class RescueTeamMapWindowFabric : IWindowFabric
	{
		public UIWindowBaseObject createWindow()
		{
			return BaseObject.createObject<UIWindowBase>();
		}
	}
}
