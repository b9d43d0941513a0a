using ni.game.logic.features;

namespace rescueteam.logic.features {
	// features registered by RescueTeamBootManager whose behaviour is not in this repository
	public class WorkCompletedFeature : FeatureBase {
	}

	public class GooddogWorkerBaseFeature : WorkerBaseFeature {
	}
}
