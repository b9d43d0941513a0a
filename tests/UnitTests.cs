/*
 * Checks the units of level 4 as the game runs them: speeds and work times per role, boosters,
 * gathering, the helicopter, the lift, the forge and the level's sounds. Every test starts from
 * TestGame.playing(4), so the level is running, and moves time forward with wait words. Entities
 * are found by role, taking the first of each role. Results are read from their components and
 * blackboards, level variables, counted sounds and printed lines. Speeds are compared to four
 * decimal places because they are float products.
 */
using System.Collections.Generic;
using ni.game.based;
using ni.game.logic;
using ni.game.logic.workqueue;
using ni.game.logic.workqueue.events;
using ni.utils.str;
using rescueteam;
using UnityEngine;
using Xunit;

namespace RescueTeam.Tests
{
	// The units of Data/Levels/level4: speeds, boosters, the helicopter, the lift, gathering, upgrades and sounds.
	public class UnitTests
	{
		/// <summary>
		/// Takes the first entity with the role, so a role missing from the level makes the lookup
		/// throw.
		/// </summary>
		private static EntityObject entity(string role) { return GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(Str.create(role))[0]; }
		private static float speed(string role) { return entity(role).get<SpeedComponent>().speedFunction(); }
		private static float variable(string name) { return GameLogic.Instance.variablesManager.getVariable(Str.create(name)).getValue(); }
		/// <summary>
		/// Counts how often a sound name appears in the sound manager's list of played sounds.
		/// </summary>
		private static int played(string sound) { return GameLogic.Instance.soundManager.played.FindAll(s => s == sound).Count; }

		[Fact]
		public void eachCharacterGetsTheSpeedAndWorkTimeOfItsRole()
		{
			using (TestGame game = TestGame.playing(4))
			{
				// The fireman's speed is expected as the product 2.2 × 1.25 = 2.75, with a work
				// time coefficient of 0.8.
				Assert.Equal(2.2f * 1.25f, speed("fireman"), 4);
				Assert.Equal(0.8f, entity("fireman").get<UnitGoalComponent>().myCurrentWorkTimeSlowCoefficient(), 4);
				Assert.Equal(3.0f, speed("boat"), 4);
				Assert.Equal(2.4f, speed("dog"), 4);
				Assert.Equal(1.2f, speed("pet"), 4);
				Assert.Equal(1.6f, speed("man"), 4);
				Assert.Equal(1.5f, game.boot.getWorkTimeCoeff(entity("fire")));
				Assert.Equal(1f, game.boot.getWorkTimeCoeff(entity("hut")));

				// The boat booster is used only after 5000 ms; it multiplies the boat's speed by
				// 1.5, from 3.0 to 4.5.
				game.input("wait:5000", "booster.boat");
				Assert.Equal(3.0f * 1.5f, speed("boat"), 4);
			}
		}

		[Fact]
		public void boostersStartAndFinishWhatTheyChange()
		{
			using (TestGame game = TestGame.playing(4))
			{
				List<string> actions = new List<string>();
				GameLogic.Instance.eventManager.registerListener<ActionEvent>(e => actions.Add(e.ACTION));
				List<int> workersAtBase = new List<int>();
				GameLogic.Instance.eventManager.registerListener<WorkersAmountAtBaseChangedEvent>(e => workersAtBase.Add(e.myAmount));

				// Used at once, the gather booster is expected not to start, so no boosterstart
				// action is recorded.
				game.input("booster.gather");
				Assert.DoesNotContain("boosterstart:booster.gather", actions);

				// After 7000 ms the boosters start. One more worker waits at the base, making 3,
				// and workers, crane and helicopter get their run speed coefficients. Bone
				// production gets a work time coefficient of 1/1.5 ≈ 0.667.
				game.input("wait:7000", "booster.worker.add", "booster.worker.speed", "booster.vehicle", "booster.helicopter", "booster.production.speed.bone");
				Assert.Equal(3, UnitWorkQueue.getWorkersAtBaseCount(SystemStrings.str_worker));
				Assert.Equal(1.5f, EELevelObject.myWorkerRunSpeedCoeff);
				Assert.Equal(1.5f, RescueTeamLevel.myCraneRunSpeedCoeff);
				Assert.Equal(2f, RescueTeamLevel.myHelicopterRunSpeedCoeff);
				Assert.Equal(1f / 1.5f, entity("boneProduction").get<UnitGoalComponent>().myCurrentWorkTimeSlowCoefficient(), 4);
				Assert.Contains("boosterstart:booster.worker.add", actions);

				// Firing these events ends the two boosters. The recorded worker counts are 3 from
				// the adding and 2 after the finish, and the crane coefficient goes back to 1.
				GameLogic.Instance.eventManager.fireEvent(new BoosterEvent(Str.create("booster.worker.add"), false, false));
				GameLogic.Instance.eventManager.fireEvent(new BoosterEvent(Str.create("booster.vehicle"), false, false));
				Assert.Equal(new[] { 3, 2 }, workersAtBase);
				Assert.Equal(1f, RescueTeamLevel.myCraneRunSpeedCoeff);
				Assert.Contains("boosterfinish:booster.vehicle", actions);

				// The gather booster lasts about 20 s: it has not finished at 19900 ms, and it has
				// finished at 19900 + 200 = 20100 ms.
				game.input("booster.gather", "wait:19900");
				Assert.DoesNotContain("boosterfinish:booster.gather", actions);
				game.input("wait:200");
				Assert.Contains("boosterfinish:booster.gather", actions);
			}
		}

		[Fact]
		public void gatheringCollectsTheLabelledItemsWhileItLasts()
		{
			using (TestGame game = TestGame.playing(4))
			{
				// Gathering picks the berries up at once: one queue_remove sound, berriesPicked at
				// 1, 5 food, one pickup effect and one resources line.
				game.input("wait:7000", "booster.gather");
				Assert.Equal(1, played("queue_remove"));
				Assert.Equal(1, variable("berriesPicked"));
				Assert.Equal(5, variable("food"));
				Assert.Equal(1, game.count("entity effectrespickup: spawned at (-1, 2, -0.001)"));
				Assert.Equal(1, game.count("resources added at (-6, 0, 0): food 5"));

				// A bush clicked while gathering lasts adds 3 food, from 5 to 8. Clicked again
				// after 20000 ms, once gathering is over, it adds nothing.
				game.input("click:bush", "wait:100");
				Assert.Equal(8, variable("food"));
				game.input("wait:20000", "click:bush", "wait:100");
				Assert.Equal(8, variable("food"));
			}
		}

		[Fact]
		public void theHelicopterTakesOffLandsAndDropsItsLuggageAtTheHelipad()
		{
			using (TestGame game = TestGame.playing(4))
			{
				EntityObject helicopter = entity("helicopter");
				EntityObject victim = entity("roofvictim");
				SendCharacterTargetSpeedComponent heliSpeed = helicopter.get<SendCharacterTargetSpeedComponent>();
				// 500 ms after the click, the helicopter's speed delegate returns 0 and its height
				// reads 7 to one decimal.
				game.input("click:roofvictim", "wait:500");
				Assert.Equal(0f, heliSpeed.mySpeedDelegate());
				Assert.Equal(6f + 0.5f * 2f, helicopter.get<EETransformData>().myyV2, 1);
				Assert.Equal(1, played("heli_start"));

				game.input("wait:600");
				// After 600 ms more the delegate is expected to be cleared.
				Assert.Null(heliSpeed.mySpeedDelegate);
				game.input("wait:6000");
				// Once picked up, the victim is hidden and held on the helicopter's blackboard as
				// luggage.
				Assert.False(victim.myIsVisible);
				Assert.Same(victim, EntityUtils.getObjectFromBlackboard(helicopter, RescueTeamStrings.str_luggage));

				// After 15000 ms more, heli_stop has played twice in all. The victim is shown
				// again at (-3, 6, 0) and marked to go home, and the luggage is cleared.
				game.input("wait:15000");
				Assert.Equal(2, played("heli_stop"));
				Assert.True(victim.myIsVisible);
				Assert.Equal(new Vector3(-3, 6, 0), victim.get<EETransformData>().get());
				Assert.Equal("yes", EntityUtils.getObjectFromBlackboard(victim, RescueTeamStrings.str_canGoHome));
				Assert.Null(EntityUtils.getObjectFromBlackboard(helicopter, RescueTeamStrings.str_luggage));
			}
		}

		[Fact]
		public void theFirstLiftBuyerBlocksTheOthersUntilTheLiftIsHome()
		{
			using (TestGame game = TestGame.playing(4))
			{
				List<EntityObject> people = GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(Str.create("manLogicForLiftAvailable"));
				// The first buyer's click disables clicks on both men, so the second click buys
				// nothing and liftBought stays 1.
				game.input("click:manLogicForLiftAvailable");
				Assert.True(EntityUtils.isClickActionsDisabled(people[0]));
				Assert.True(EntityUtils.isClickActionsDisabled(people[1]));
				game.input("click:manLogicForLiftAvailable");
				Assert.Equal(1, variable("liftBought"));

				// Clicking the lift cabin enables both men again, so the next buy raises
				// liftBought to 2.
				game.input("click:liftcabine");
				Assert.False(EntityUtils.isClickActionsDisabled(people[0]));
				Assert.False(EntityUtils.isClickActionsDisabled(people[1]));
				game.input("click:manLogicForLiftAvailable");
				Assert.Equal(2, variable("liftBought"));
			}
		}

		[Fact]
		public void upgradesAndTheForgeCutFireTimes()
		{
			using (TestGame game = TestGame.playing(4))
			{
				// Without the forge the blacksmith still spawns, and fire1_1Time is 10000.
				Assert.Equal(1, game.count("entity blacksmith: spawned at (2, -5, 0)"));
				Assert.Equal("10000", game.level<RescueTeamLevel>().getLevelString(Str.create("fire1_1Time")).String);
			}
			// With shop item 3 bought, fire1_1Time drops from 10000 to 8000. fire3_1Time is not
			// defined and reads as Str.Empty.
			string forge = "{\"currentUser\":\"newbie\",\"users\":{\"newbie\":{\"newbie_SHOP_ITEM_PURCHASED_3\":true}}}";
			using (TestGame game = TestGame.playing(4, forge))
			{
				RescueTeamLevel level = game.level<RescueTeamLevel>();
				Assert.Equal("8000", level.getLevelString(Str.create("fire1_1Time")).String);
				Assert.Equal("16000", level.getLevelString(Str.create("fire2_1Time")).String);
				Assert.Equal(Str.Empty, level.getLevelString(Str.create("fire3_1Time")));
			}
		}

		[Fact]
		public void levelSoundsFollowTheWorkAndTheLevelsThreats()
		{
			using (TestGame game = TestGame.playing(4))
			{
				// After the three clicks and 25000 ms, the expected counts are: queue_add twice,
				// one firefighter and one worker going out, two workers coming in, one building
				// ready, one blocked path and one snake.
				game.input("click:fire", "click:rubble", "click:hut", "wait:25000");
				Assert.Equal(2, played("queue_add"));
				Assert.Equal(1, played("firefighter_out0"));
				Assert.Equal(1, played("worker_out"));
				Assert.Equal(2, played("worker_in"));
				Assert.Equal(1, played("building_ready"));
				Assert.Equal(1, played("path_blocked"));
				Assert.Equal(1, played("snake"));

				// Once the snake catcher is sent, 30000 ms pass without a second snake sound.
				game.input("click:snakecatcher", "wait:30000");
				Assert.Equal(1, played("snake"));
			}
		}
	}
}
