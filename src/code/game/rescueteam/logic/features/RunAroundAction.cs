/*
 * Action that keeps an entity wandering around the spot where it stood when the action ran. Each
 * hop walks to a random point on a circle of the configured radius, and the next hop starts after
 * arrival plus a delay. A listener on FinishWorkOnItemEvent for this entity writes a flag to its
 * blackboard. After each hop the loop checks that flag, and once it is set, removes it and stops.
 * The action completes right after starting the first hop.
 */
using ni.utils.str;
using ni.game.logic;
using ni.utils;
using ni.events;
using ni.serialization;
using ni.utils.math;
using ni.game.logic.actions;

using ni.game.logic.workqueue;
using entity_id = ni.game.logic.EntityObject;
using ni.game.logic.features;

namespace rescueteam.logic.features {
	
	public class RunAroundAction : ActionBase {

		private static readonly Str strRunAroundCancelFlag = Str.create("runAroundCancelFlag");

		private bool isSpeedChanged;

		private float mySpeed;
		private float myRadius;
		private int myDelay;


		public override void loadFromJson(JsonSerializer actionJson) {
			base.loadFromJson(actionJson);

			myRadius = actionJson.getFloat("radius", 0.5f);
			myDelay = actionJson.getInt("delay", 500);

			// isSpeedChanged records whether the JSON gave "speed"; only then is the entity's
			// speed function replaced.
			isSpeedChanged = actionJson._getFloat("speed", out mySpeed);
		}

		public override ActionBase createInstance() {
			return new RunAroundAction();
		}

		public override void process(FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			if (isSpeedChanged) {
				entity.get<SpeedComponent>(SpeedComponent.uniqueID).speedFunction = () => {
					return mySpeed;
				};
			}

			EETransformData item = entity.get<EETransformData>(EETransformData.uniqueID);

			// The start position is captured once, so every hop circles the same centre instead of
			// drifting.
			runAroundPosition(entity, new UnityEngine.Vector3(item.myxV2, item.myyV2, item.myzV2));

			// make success turn on flag

			IListenerHolder finishWorkOnItemEventListenerHolder = null;
			finishWorkOnItemEventListenerHolder = GameLogic.Instance.eventManager.registerListener<FinishWorkOnItemEvent>(
					(FinishWorkOnItemEvent evt) => {
				if (evt.myEntity == entity) {
					// Any non-null value stops the loop, so storing false still cancels it.
					EntityUtils.setBlackboardValue(entity, strRunAroundCancelFlag, false);
					finishWorkOnItemEventListenerHolder.unlisten();
				}
			});

			complete.Invoke();
		}

		private void runAroundPosition(entity_id entity, UnityEngine.Vector3 sourcePosition) {

			float angle = NIMathUtils.rndFloat() * UnityEngine.Mathf.PI * 2f;

			float aX = UnityEngine.Mathf.Cos(angle) * myRadius;
			float aY = UnityEngine.Mathf.Sin(angle) * myRadius;

			// Only x and y are offset, and z stays at the centre's depth. With radius 0.5 and an
			// angle of π/2, the point lies 0.5 above the centre in y.
			UnityEngine.Vector3 newPos = new UnityEngine.Vector3(sourcePosition.x + aX, sourcePosition.y + aY, sourcePosition.z);


			//find point
			EEPathFollower pfc = entity.get<EEPathFollower>(EEPathFollower.uniqueID);
			pfc.reset();
			pfc.myIsMoving = true;
			pfc.myPoints.Add(newPos);
			pfc.onFinish = () => {
				GameLogic.Instance.gameTimer.CallDelayed(myDelay, () => {
					// A missing entry means no cancel request has arrived yet, so another hop is
					// planned.
					if (EntityUtils.getObjectFromBlackboard(entity, strRunAroundCancelFlag) == null) {
						runAroundPosition(entity, sourcePosition);
					} else {
						EntityUtils.removeBlackboardEntry(entity, strRunAroundCancelFlag);
					}
				}, strRunAroundCancelFlag.String, false, 0);
			};
		}

	}

}
