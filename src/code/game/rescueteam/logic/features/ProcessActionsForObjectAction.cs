/*
 * Action that runs its own list of nested actions on every entity holding a given role, provided
 * its conditions pass. ActionFabric builds the nested actions from the "actions" array while
 * loading, so their order in the JSON is their order of execution.
 */
using System.Collections.Generic;
using ni.utils.str;
using ni.game.logic;
using ni.serialization;
using ni.game.logic.features;
using ni.game.logic.actions;
using entity_id = ni.game.logic.EntityObject;

namespace rescueteam.logic.features {

	public class ProcessActionsForObjectAction : ActionBase {
		private CArray<ActionBase> myActions = new CArray<ActionBase>(8);

		private Str myTargerRole;

		//{
		//    "type":"ProcessActionsForObjectAction",
		//    "role" : "Player",
		//    "actions" : [{
		//            "type" : "sendScriptCommand",
		//            "scriptName" : "all_idle"
		//        }
		//    ]
		//}

		public override void loadFromJson(JsonSerializer json) {
			base.loadFromJson(json);

			myTargerRole = json.getStr("role", Str.Empty);

			JsonSerializer.Array actionsArray = json.getArray("actions");

			if (actionsArray != null) {
				for (int i = 0; i < actionsArray.size(); i++) {
					JsonSerializer actionJson = actionsArray.getItem(i);
					myActions.add(ActionFabric.loadFromJson(actionJson));
				}
			}
		}

		public override ActionBase createInstance() {
			return new ProcessActionsForObjectAction();
		}

		public override void process(ni.game.logic.features.FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			// Failed conditions, or no entity with the role, complete immediately.
			if (checkAllConditions(entity)) {
				List<entity_id> entities = GameLogic.Instance.gameObjectDescriptorManager
						.getEntitiesWithRole(myTargerRole);

				if (entities == null || entities.Count == 0) {
					complete.Invoke();
					return;
				}

				for (int i = 0; i < entities.Count; i++) {
					// The same completion callback is handed to each entity's run instead of being
					// invoked once here.
					ActionBase.processAllActions(feature, myActions, entities[i], complete);
				}
			} else {
				complete.Invoke();
			}
		}

	}

}
