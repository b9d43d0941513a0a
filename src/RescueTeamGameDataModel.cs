/*
 * A DataModel subclass with no members; it only inherits DataModel's behaviour.
 */
using ni.game.based;

namespace rescueteam
{
	public class RescueTeamGameDataModel : DataModel
	{
	}
}
