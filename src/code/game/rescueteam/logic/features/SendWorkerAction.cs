/*
 * Action that sends a worker to the entity it was queued for, or to an entity stored on its
 * blackboard, and runs follow-up actions on arrival. Process starts the move and sets the run
 * sequence but does not complete by itself. On that path the completion callback is handed to the
 * arrival actions in the path follower's onFinish. Movement either goes through the units
 * manager's target following or, with ignoreSpots, straight to a dot on the target.
 */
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
using entity_id = ni.game.logic.EntityObject;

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

		/// <summary>
		/// Run on the worker when it arrives; these receive the completion callback.
		/// </summary>
		private CArray<ActionBase> myActions = new CArray<ActionBase>(8);
		/// <summary>
		/// Run on the target on arrival, with an empty completion.
		/// </summary>
		private CArray<ActionBase> myActionsOnTarget = new CArray<ActionBase>(8);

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
					myActions.add(ActionFabric.loadFromJson(actionJson));
				}
			}

			actionsArray = json.getArray("actionsAtPlaceOnTarget");

			if (actionsArray != null) {
				for (int i = 0; i < actionsArray.size(); i++) {
					JsonSerializer actionJson = actionsArray.getItem(i);
					myActionsOnTarget.add(ActionFabric.loadFromJson(actionJson));
				}
			}
		}

		public override ActionBase createInstance() {
			return new SendWorkerAction();
		}

		public override void process(FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			if (!checkAllConditions(entity)) {
				complete.Invoke();
				return;
			}

			AddEntityToQueueEvent entityEvent = entity.get<QueueEventComponent>(QueueEventComponent.uniqueID).myQueueEvent;
			EEMeshAnimator animator = entity.get<EEMeshAnimator>(EEMeshAnimator.uniqueID);

			// Without a queue event there is nothing to walk to, so the action ends at once.
			if (entityEvent == null) {
				complete.Invoke();
				return;
			}


			// When a blackboard key is set, the target is the entity stored under it. That value
			// must be an entity, or the cast throws.
			entity_id targetEntity = Str.isNullOrEmpty(blackboardEntity) ? entityEvent.myEntity :
					(entity_id)EntityUtils.getObjectFromBlackboard(entity, blackboardEntity);

			if (isIgnoreSpots) {
				sendIgnoringSpots(entity, targetEntity, entityDot);
			} else {
				UnitsManager.sendCharacterToFollowTarget(entity, targetEntity, entityDot);
			}

			animator.getDrawable().setSequence(SystemStrings.str_run0, SequenceSwitchType.Normal);

			EEPathFollower pathFollowerComponent = entity.get<EEPathFollower>(EEPathFollower.uniqueID);

			// Arrival is decided by the worker-base check, not by the path follower alone.
			pathFollowerComponent.myIsAtPlace = () => {
				return WorkerBaseFeature.atPlace(entity, pathFollowerComponent, targetEntity, true);
			};

			pathFollowerComponent.onFinish = () => {
				ActionBase.processAllActions(feature, myActions, entity, complete);


				if (!isIgnoreSpots) {
					// rotate to object
					EntityUtils.rotateEntityToPoint(entity, (UnityEngine.Vector2)EntityUtils.getDotPositionAtEntity(targetEntity, (Str)null));
				}

				ActionBase.processAllActions(feature, myActionsOnTarget, targetEntity,
						() => {});

				// Clears the stored target so a later send does not reuse it.
				EntityUtils.removeBlackboardEntry(entity, blackboardEntity);
			};
		}

	
		/// <summary>
		/// Builds a one-point path straight to the dot. The point's depth is the target's z plus
		/// the dot's own z, both truncated to int: a target z of 10 and a dot z of -2 give 8. A dot
		/// that is not found adds 0.
		/// </summary>
		private void sendIgnoringSpots(entity_id character, entity_id target, Str dotName, Dot dot = null) {
			UnityEngine.Vector3 position;
			int z = 0;

			if (dot != null) {
				position = EntityUtils.getDotPositionAtEntity(target, dot);
				z = (int)dot.myPosition.z;
			} else {
				position = EntityUtils.getDotPositionAtEntity(target, dotName);

				Dot dot2 = EntityUtils.getDot(target, dotName);
				if (dot2 != null) {
					z = (int)dot2.myPosition.z;
				}
			}

			EEPathFollower pfc = character.get<EEPathFollower>(EEPathFollower.uniqueID);
			// Falls back to fetching the component by its registered template when the unique-id
			// lookup returns null.
			if (pfc == null) {
				pfc = character.get<EEPathFollower>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<EEPathFollower>());
			}

			int targetZ = (int)target.get<EETransformData>(EETransformData.uniqueID).myzV2;

			pfc.reset();
			pfc.myIsMoving = true;

			pfc.myPoints.Add(new UnityEngine.Vector3(position.x, position.y, targetZ + z));
		}

	}

}
