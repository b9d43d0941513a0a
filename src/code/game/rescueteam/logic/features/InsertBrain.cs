/*
 * Action that looks up the behaviour tree named in its JSON and sets it as the entity's brain
 * task, skipping the call when no name is set, then completes at once.
 */
using ni.utils.str;
using ni.game.logic;
using ni.serialization;
using ni.game.logic.features;
using ni.game.units;
using ni.game.logic.actions;
using ni.ai.b3;
using entity_id = ni.game.logic.EntityObject;

namespace rescueteam.logic.features {
	public class InsertBrain : ActionBase {

		//		"startBrainTask" : "runToWork"
		private Str myStartBrainTask;

		public override void loadFromJson(JsonSerializer json) {
			base.loadFromJson(json);

			myStartBrainTask = json.getStr("startBrainTask");
		}

		public override ActionBase createInstance() {
			return new InsertBrain();
		}

		public override void process(FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			if (!Str.isNullOrEmpty(myStartBrainTask)) {
				UnitsManager.setTaskToBrain(entity, AIEngine.getBTree(myStartBrainTask));
			}

			complete.Invoke();
		}

	}

}
