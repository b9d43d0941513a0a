/*
 * A UIWindowBase subclass that adds and overrides nothing.
 */
using ni.ui;

namespace rescueteam.ui
{
	public class ShopWindow : UIWindowBase
	{
	}
}
