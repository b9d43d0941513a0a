using ni.ui;

namespace rescueteam.ui
{
	public class ExtraBoxWindow : UIWindowBase
	{
	}
}
