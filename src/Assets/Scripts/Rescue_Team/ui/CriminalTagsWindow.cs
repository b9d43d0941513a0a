/*
 * An empty window, and a fabric whose createWindow returns a new one from BaseObject.createObject.
 */
using ni.game.based;
using ni.ui;

namespace rescueteam.ui
{
	public class CriminalTagsWindow : UIWindowBase
	{
	}

	public class CriminalTagsWindowFabric : IWindowFabric
	{
		public UIWindowBaseObject createWindow()
		{
			return BaseObject.createObject<CriminalTagsWindow>();
		}
	}
}
