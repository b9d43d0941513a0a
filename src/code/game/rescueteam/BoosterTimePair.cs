using ni.utils.str;

namespace rescueteam
{
	// a booster of the level and the time from which it can be used
	public class BoosterTimePair
	{
		public Str boosterName;
		public float timeToEnable;
	}
}
