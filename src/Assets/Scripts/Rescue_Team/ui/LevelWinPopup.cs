/*
 * A popup class with no members; UIWindowBaseObject supplies everything.
 */
using ni.ui;

namespace rescueteam.ui
{
	public class LevelWinPopup : UIWindowBaseObject
	{
	}
}
