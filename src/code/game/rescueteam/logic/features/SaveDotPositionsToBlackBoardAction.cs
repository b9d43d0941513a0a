/*
 * Action that copies the position of each dot on the entity to the entity's blackboard, keyed by
 * the dot name plus "Position", so "InWork" becomes "InWorkPosition". Values are written only when
 * the conditions pass, but completion always fires.
 */
using System;
using ni.utils.str;
using ni.game.logic;
using ni.game.spots;
using ni.game.logic.features;
using ni.game.logic.actions;
using entity_id = ni.game.logic.EntityObject;

namespace rescueteam.logic.features {
	public class SaveDotPositionsToBlackBoardAction : ActionBase {

		private static readonly Str str_position = Str.create("Position");

		public override ActionBase createInstance() {
			return new SaveDotPositionsToBlackBoardAction();
		}

		public override void process(FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			if (checkAllConditions(entity)) {

				CArray<Dot> dots = EntityUtils.getDots(entity);

				for (int i = 0; i < dots.size(); i++) {
					UnityEngine.Vector3 position = EntityUtils.getDotPositionAtEntity(entity, dots.at(i).myData);

					EntityUtils.setBlackboardValue(entity, Str.create(dots.at(i).myData.String + str_position.String), position);
				}
			}

			complete.Invoke();
		}
	}

}
