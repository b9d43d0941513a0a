using ni.game.based;

namespace rescueteam
{
	/// <summary>
	/// Adds only COLLECTOR_MODE, and a const is fixed at compile time.
	/// </summary>
	public class RescueTeamApplication : BaseApplication
	{
		// the edition of this build: the standard one
		public const bool COLLECTOR_MODE = false;
	}
}
