/*
 * A ChangePlayerWindow subclass with no members of its own.
 */
using ni.ui;

namespace rescueteam.ui
{
	public class RescueTeamChangePlayerWindow : ChangePlayerWindow
	{
	}
}
