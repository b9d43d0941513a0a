/*
 * A window class with nothing of its own beyond UIWindowBaseObject.
 */
using ni.ui;

namespace rescueteam.ui
{
	public class CraftCompleteWindow : UIWindowBaseObject
	{
	}
}
