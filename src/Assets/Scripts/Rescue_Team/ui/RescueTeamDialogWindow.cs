/*
 * A BaseDialogWindow subclass that adds and overrides nothing.
 */
using ni.ui;

namespace rescueteam.ui
{
	public class RescueTeamDialogWindow : BaseDialogWindow
	{
	}
}
