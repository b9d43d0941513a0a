using ni.ui;

namespace rescueteam.ui
{
	public class LevelStartWindow : UIWindowBaseObject
	{
	}
}
