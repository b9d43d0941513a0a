/*
 * Part of RescueTeamLevel: level setup steps that act on other entities and variables. One step
 * gives every entity with a production role a fixed work-time coefficient. Another adds a special
 * selector to the worker base when one exists. The third hangs a value listener on each part
 * variable of every recipe in myCraftMap. When any part changes, its listener rechecks the whole
 * recipe, sets the result variable to 1 once every amount is met, and fires CraftCompletedEvent.
 * Every listener is also tied to a destroy handler, so it is removed when the level's destroy
 * handlers run.
 */
namespace rescueteam
{
	using System.Collections.Generic;
	using ni.game.based;
	using ni.game.logic;
	using ni.utils;
	using ni.utils.calc;
	using ni.utils.str;

	public partial class RescueTeamLevel
	{
		// the buildings of the production role work faster by the coefficient
		private void applyProductionSpeedBooster(float coefficient, Str productionRole)
		{
			List<EntityObject> entities = GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(productionRole);
			for (int i = 0; i < entities.Count; i++)
			{
				UnitGoalComponent unitGoalComponent = entities[i].get<UnitGoalComponent>(GameLogic.Instance.componentsManager.getEntityComponentTemplateByType<UnitGoalComponent>());
				// The lambda captures coefficient, so a coefficient of 2 makes every call return
				// 0.5. Assigning the delegate replaces any earlier one instead of combining with
				// it. Each matching entity gets its own delegate, but they all return the same
				// value.
				unitGoalComponent.myCurrentWorkTimeSlowCoefficient = () => 1.0f / coefficient;
			}
		}

		private void addSpecialSelectorToWorkerBase()
		{
			if (myWorkerBase != null)
			{
				addSpecialSelector(myWorkerBase);
			}
		}

		// a recipe of myCraftMap is crafted when each of its parts reaches its amount
		private void registerCraftCheckers()
		{
			foreach (KeyValuePair<Str, List<Pair<Str, int>>> recipe in myCraftMap)
			{
				Str resultName = recipe.Key;
				List<Pair<Str, int>> parts = recipe.Value;
				for (int i = 0; i < parts.Count; i++)
				{
					CalcVarBase partVar = GameLogic.Instance.variablesManager.getVariable(parts[i].first);
					// One listener per part, all with the same body. Whichever part changes, the
					// full recipe is rechecked, not just that part.
					ulong listenerId = partVar.addValueListener((partCalcVar, value, newValue) =>
					{
						CalcVarBase resultVar = GameLogic.Instance.variablesManager.getVariable(resultName);
						// A result above 0 means the recipe is already crafted, so any later part
						// change returns here. This is what stops the event from firing twice.
						if (resultVar.getValue() > 0)
						{
							return;
						}
						CraftCompletedEvent craftEvent = new CraftCompletedEvent();
						for (int j = 0; j < parts.Count; j++)
						{
							// The loop stops at the first part below its amount, and the
							// half-filled event is discarded. Example: a recipe needing 3 wood and
							// 2 fuel, with wood at 3 and fuel at 1, fires nothing. Raising fuel to
							// 2 fires the event with both part names.
							if (GameLogic.Instance.variablesManager.getVariable(parts[j].first).getValue() < parts[j].second)
							{
								return;
							}
							craftEvent.myPartNames.Add(parts[j].first.String);
						}
						craftEvent.myResultName = resultName;
						// The result is set before the event fires, so a handler that changes a
						// part already sees the result at 1 and triggers no second craft.
						resultVar.setValue(1);
						GameLogic.Instance.eventManager.fireEvent(craftEvent);
					});
					// Each closure captures its own partVar and listenerId, so each destroy
					// handler removes exactly the listener added just above it.
					addDestroyHandler(new HookHandler(() => {
						partVar.removeValueListener(listenerId);
					}));
				}
			}
		}
	}
}
