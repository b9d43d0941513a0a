/*
 * An empty window, and a fabric that builds one through BaseObject.createObject.
 */
using ni.game.based;
using ni.ui;

namespace rescueteam.ui
{
	public class EvidenceWindow : UIWindowBase
	{
	}

	public class EvidenceWindowFabric : IWindowFabric
	{
		public UIWindowBaseObject createWindow()
		{
			return BaseObject.createObject<EvidenceWindow>();
		}
	}
}
