using System;
using ni.utils.str;
using ni.game.logic;
using ni.game.spots;
using ni.game.logic.features;
using ni.game.logic.actions;
using entity_id = D.T;

namespace rescueteam.logic.features {
	public class SaveDotPositionsToBlackBoardAction : ActionBase {

		private static readonly Str str_position = Str.create("Position");

		public override ActionBase createInstance() {
			return new SaveDotPositionsToBlackBoardAction();
		}

		public override void process(FeatureBase feature, entity_id entity, b.J complete) {
			base.process(feature, entity, complete);

			if (checkAllConditions(entity)) {
				E.s DSF = entity.a<E.s>(E.s.dxf);
				E.R DDS = entity.a<E.R>(E.R.dwr);

				C.K<Dot> dots = DSF.C();

				for (int i = 0; i < dots.A(); i++) {
					UnityEngine.Vector3 position = E.s.B(entity, dots.b(i).myData);

					DDS.dws.a(Str.create(dots.b(i).myData.String + str_position.String), position);
				}
			}

			complete.Invoke();
		}
	}

}
