using ni.ai.b3;
using ni.game.logic;

namespace rescueteam.ai
{
	public static class RescueTeamAI
	{
		// the behaviour tree that the game's units start with
		public static void initAI()
		{
			// The tree returned here is not stored; initAI keeps no state.
			AIEngine.getBTree(SystemStrings.str_runToWork);
		}
	}
}
