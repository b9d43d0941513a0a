/*
 * An AuthorsWindow subclass that adds and overrides nothing.
 */
using ni.ui;

namespace rescueteam.ui
{
	public class RescueTeamAuthorsWindow : AuthorsWindow
	{
	}
}
