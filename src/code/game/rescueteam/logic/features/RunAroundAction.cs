using ni.utils.str;
using ni.game.logic;
using ni.utils;
using ni.events;
using ni.serialization;
using ni.utils.math;
using ni.game.logic.actions;

using ni.game.logic.workqueue;
using entity_id = D.T;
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

			isSpeedChanged = actionJson._getFloat("speed", out mySpeed);
		}

		public override ActionBase createInstance() {
			return new RunAroundAction();
		}

		public override void process(FeatureBase feature, entity_id entity, b.J complete) {
			base.process(feature, entity, complete);

			if (isSpeedChanged) {
				entity.a<E.x>(E.x.dzd).dze = () => {
					return mySpeed;
				};
			}

			e.b item = entity.a<e.b>(e.b.dzy);

			runAroundPosition(entity, new UnityEngine.Vector3(item.eah, item.eai, item.D()));

			// make success turn on flag
			E.R blackboardComponent = entity.a<E.R>(E.R.dwr);

			IListenerHolder finishWorkOnItemEventListenerHolder = null;
			finishWorkOnItemEventListenerHolder = A.L.bfp.registerListener<FinishWorkOnItemEvent>(
					(FinishWorkOnItemEvent evt) => {
				if (evt.myEntity == entity) {
					blackboardComponent.dws.a(strRunAroundCancelFlag, false);
					finishWorkOnItemEventListenerHolder.unlisten();
				}
			});

			complete.Invoke();
		}

		private void runAroundPosition(entity_id entity, UnityEngine.Vector3 sourcePosition) {

			float angle = NIMathUtils.rndFloat() * UnityEngine.Mathf.PI * 2f;

			float aX = UnityEngine.Mathf.Cos(angle) * myRadius;
			float aY = UnityEngine.Mathf.Sin(angle) * myRadius;

			UnityEngine.Vector3 newPos = new UnityEngine.Vector3(sourcePosition.x + aX, sourcePosition.y + aY, sourcePosition.z);

			E.R dds = entity.a<E.R>(E.R.dwr);

			//find point
			E.W pfc = entity.a<E.W>(E.W.dyu);
			pfc.A();
			pfc.dyv = true;
			pfc.dyw.Add(newPos);
			pfc.dyz = () => {
				A.L.bfs.A(myDelay, () => {
					if (!dds.dws.a(strRunAroundCancelFlag)) {
						runAroundPosition(entity, sourcePosition);
					} else {
						dds.dws.b(strRunAroundCancelFlag);
					}
				}, strRunAroundCancelFlag.String, false, 0);
			};
		}

	}

}
