using ni.utils.str;
using ni.game.logic;
using ni.utils;
using ni.serialization;
using ni.game.spots;
using ni.game.logic.features;
using ni.game.logic.actions;
using ni.game.units;
using ni.game.logic.workqueue;
using ni.animation.mesh;
using entity_id = D.T;

namespace rescueteam.logic.features {
	//{
	//    "type" : "sendWorker",
	//    "dot" : "InWork",
	//    "blackboardEntity" : "equipmentEntity",
	//    "actionsAtPlace" : [

	//		{
	//			"type" : "Show",
	//			"name" : "fireman_equpment_0",
	//			"needShow" : false,
	//			"counter" : [
	//				{
	//					"type" : "workedItemAmountCondition",
	//					"amount" : 2
	//				}
	//			]
	//		}
	//    ],
	//    "actionsAtPlaceOnTarget" : []
	//}
	public class SendWorkerAction : ActionBase {

		private C.G<ActionBase> myActions = new C.G<ActionBase>(8);
		private C.G<ActionBase> myActionsOnTarget = new C.G<ActionBase>(8);

		private bool isIgnoreSpots;
		private Str entityDot;
		private Str blackboardEntity;

		public override void loadFromJson(JsonSerializer json) {
			base.loadFromJson(json);

			isIgnoreSpots = json.getBool("ignoreSpots", false);
			blackboardEntity = json.getStr("blackboardEntity");
			entityDot = json.getStr("dot");

			JsonSerializer.Array actionsArray = json.getArray("actionsAtPlace");

			if (actionsArray != null) {
				for (int i = 0; i < actionsArray.size(); i++) {
					JsonSerializer actionJson = actionsArray.getItem(i);
					myActions.b(ActionFabric.loadFromJson(actionJson));
				}
			}

			actionsArray = json.getArray("actionsAtPlaceOnTarget");

			if (actionsArray != null) {
				for (int i = 0; i < actionsArray.size(); i++) {
					JsonSerializer actionJson = actionsArray.getItem(i);
					myActionsOnTarget.b(ActionFabric.loadFromJson(actionJson));
				}
			}
		}

		public override ActionBase createInstance() {
			return new SendWorkerAction();
		}

		public override void process(FeatureBase feature, entity_id entity, b.J complete) {
			base.process(feature, entity, complete);

			if (!checkAllConditions(entity)) {
				complete.Invoke();
				return;
			}

			AddEntityToQueueEvent entityEvent = entity.a<e.c>(e.c.ebi).ebj;
			E.U animator = entity.a<E.U>(E.U.dyc);

			if (entityEvent == null) {
				return;
			}

			E.R blackboardComponent = entity.a<E.R>(E.R.dwr);

			entity_id targetEntity = Str.isNullOrEmpty(blackboardEntity) ? entityEvent.myEntity :
					(entity_id)blackboardComponent.dws.B(blackboardEntity);

			if (isIgnoreSpots) {
				sendIgnoringSpots(entity, targetEntity, entityDot);
			} else {
				UnitsManager.sendCharacterToFollowTarget(entity, targetEntity, entityDot);
			}

			animator.C().setSequence(SystemStrings.str_run0, SequenceSwitchType.Normal);

			E.W pathFollowerComponent = entity.a<E.W>(E.W.dyu);

			pathFollowerComponent.dyy = () => {
				return WorkerBaseFeature.atPlace(entity, pathFollowerComponent, targetEntity, true);
			};

			pathFollowerComponent.dyz = () => {
				ActionBase.processAllActions(feature, myActions, entity, complete);


				if (!isIgnoreSpots) {
					// rotate to object
					EntityUtils.rotateEntityToPoint(entity, (UnityEngine.Vector2)E.s.B(targetEntity, (Str)null));
				}

				ActionBase.processAllActions(feature, myActionsOnTarget, targetEntity,
						() => {});

				blackboardComponent.dws.b(blackboardEntity);
			};
		}

	
		private void sendIgnoringSpots(a.Q character, a.Q target, Str dotName, Dot dot = null) {
			UnityEngine.Vector3 position;
			int z = 0;

			if (dot != null) {
				position = E.s.A(target, dot);
				z = (int)dot.myPosition.z;
			} else {
				position = E.s.B(target, dotName);

				Dot dot2 = E.s.A(target, dotName);
				if (dot2 != null) {
					z = (int)dot2.myPosition.z;
				}
			}

			E.W pfc = character.a<E.W>(E.W.dyu);
			if (pfc == null) {
				pfc = character.a<E.W>(A.L.bfq.B<E.W>());
			}

			int targetZ = target.a<e.b>(e.b.dzy).D();

			pfc.A();
			pfc.dyv = true;

			pfc.dyw.Add(new UnityEngine.Vector3(position.x, position.y, targetZ + z));
		}

	}

}
