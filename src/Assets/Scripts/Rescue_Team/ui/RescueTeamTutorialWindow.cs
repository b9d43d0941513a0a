/*
 * A window class with no members; UIWindowBaseObject supplies everything.
 */
using ni.ui;

namespace rescueteam.ui
{
	public class RescueTeamTutorialWindow : UIWindowBaseObject
	{
	}
}
