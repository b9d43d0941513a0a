/*
 * A TutorialBox subclass that adds and overrides nothing.
 */
using ni.manuscript.expressions.functions;

namespace rescueteam.ui
{
	public class FaceTutorialBox : TutorialBox
	{
	}
}
