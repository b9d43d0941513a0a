/*
 * Action that sets up a worker role. It registers a factory that spawns a running actor with the
 * runToWork behaviour tree. It then registers how many workers of that role the work queue may
 * use, and announces the role with a "registerWorkerRole" event. The event fires only after both
 * registrations, so listeners see the role fully set up.
 */
using ni.utils.calc;
using ni.utils.str;
using ni.game.logic;
using ni.serialization;
using ni.game.logic.features;
using ni.game.based;
using ni.game.logic.actions;
using ni.game.units;
using ni.animation.mesh;
using ni.ai.b3;
using ni.game.gameresources.events;
using worker_queue = ni.utils.str.Str;
using ni.game.logic.workqueue;
using entity_id = ni.game.logic.EntityObject;

namespace rescueteam.logic.features {
	//{
	//	"type":"CreateBaseOfWorker",
	//	"actorCount": 5,
	//	"actorRole" : "fireman"
	//}
	public class CreateBaseOfWorker : ActionBase {
		private Str myActorRole = Str.Empty;
		private int myActorCount;

		public override void loadFromJson(JsonSerializer json) {
			base.loadFromJson(json);

			myActorRole = json.getStr("actorRole");

			// The default of 20 applies when the JSON gives no count.
			myActorCount = json.getInt("actorCount", 20);
		}

		public override ActionBase createInstance() {
			return new CreateBaseOfWorker();
		}

		public override void process(FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			// The lambda runs later, each time an actor of this role is created, not during
			// process.
			GameLogic.Instance.gameObjectDescriptorManager.registerRoleFabric(myActorRole, () => {
				entity_id actor = EELevelObject.createEntityForAnimator(myActorRole,
						SystemStrings.str_run0);

				UnitsManager.insertBrain(actor, AIEngine.getBTree(SystemStrings.str_runToWork));

				actor.get<EEMeshAnimator>(EEMeshAnimator.uniqueID).getDrawable().setSequence(SystemStrings.str_run0, SequenceSwitchType.Normal);
				return actor;
			});

			// A game variable named after the role overrides the JSON count. For example, a
			// "fireman" variable of 3 registers 3 workers even if actorCount is 5.
			CalcVarBase myActorVar = GameLogic.Instance.variablesManager.tryGetVariable(myActorRole);

			if (myActorVar != null) {
				UnitWorkQueue.registerWorkersAmount(myActorRole, (int)myActorVar.getValue());
			} else {
				UnitWorkQueue.registerWorkersAmount(myActorRole, myActorCount);
			}

			GameLogic.Instance.eventManager.fireEvent(
					new ActionEvent("registerWorkerRole"));

			complete.Invoke();
		}

	}
}
