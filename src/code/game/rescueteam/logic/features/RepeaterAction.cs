/*
 * Action that schedules its nested actions on the game timer according to a level string. The
 * string is a ';'-separated list of "name+number" items, and the first item whose name equals the
 * configured var decides the timer call. The outer completion fires right away, without waiting
 * for the delayed runs.
 */
using ni.utils.calc;
using ni.utils.str;
using ni.game.logic;
using ni.utils;
using ni.utils.math;
using ni.serialization;
using ni.game.logic.actions;
using ni.game.based;
using entity_id = ni.game.logic.EntityObject;

namespace rescueteam.logic.features {
	public class RepeaterAction : ActionBase {

		private Str myLevelString;
		private Str myVar;

		private CArray<ActionBase> myActions = new CArray<ActionBase>(8);
		private int delayBetweenRepeat = 300;

		//{
		//	"type":"RepeaterAction",
		//	"levelString" : "repeatCommands",
		//	"var" : "sendWorkers",
		//	"actions" : [
		//			{
		//				"type":"javascript", ...
		//			}
		//	]
		//}

		public override void loadFromJson(JsonSerializer json) {
			base.loadFromJson(json);

			myLevelString = json.getStr("levelString");
			myVar = json.getStr("var");
			delayBetweenRepeat = json.getInt("delayBetween", 300);

			JsonSerializer.Array actionsArray = json.getArray("actions");

			if (actionsArray != null) {
				for (int i = 0; i < actionsArray.size(); i++) {
					JsonSerializer actionJson = actionsArray.getItem(i);
					myActions.add(ActionFabric.loadFromJson(actionJson));
				}
			}
		}

		public override ActionBase createInstance() {
			return new RepeaterAction();
		}

		public override void process(ni.game.logic.features.FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			if (!checkAllConditions(entity)) {
				complete.Invoke();
				return;
			}

			Str repeatLevelString = LevelObject.getLevelObject().getLevelString(myLevelString);

			// A missing level string ends the action with nothing scheduled.
			if (repeatLevelString == Str.Empty) {
				complete.Invoke();
				return;
			}

			// Take the string "sendWorkers+3;other+1" with var "sendWorkers". The first item
			// splits into ["sendWorkers","3"], and 3 is passed to CallDelayed along with the
			// delay.
			string[] repeatItems = repeatLevelString.String.Split(';');

			for (int i = 0; i < repeatItems.Length; i++) {
				string itemName = repeatItems[i];

				string[] itemData = itemName.Split('+');

				// A matching item must contain '+', or itemData[1] is out of range.
				if (itemData[0] == myVar.ToString()) {
					GameLogic.Instance.gameTimer.CallDelayed(delayBetweenRepeat, () => {
						// Delayed runs get an empty completion, since nothing waits for them.
						ActionBase.processAllActions(feature, myActions, entity, () => {});
					}, "RepeaterAction", true, NIMathUtils.ParseToInt(itemData[1]));

					break;
				}
			}


			complete.Invoke();
		}

	}

}
