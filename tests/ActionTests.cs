/*
 * Drives level 3 through TestGame, either with scripted input strings such as click:role and
 * wait:milliseconds or by calling ActionBase.processAllActions directly. It then asserts the state
 * each action leaves on entities, blackboards, variables, meshes and the level. Entities are found
 * by role through the global GameLogic instance, so each test opens its own TestGame in a using
 * block and reads the running game only inside it. Listeners on the event manager are registered
 * before the input whose events they must catch.
 */
using System.Collections.Generic;
using ni.ai.b3;
using ni.animation.mesh;
using ni.game.based;
using ni.game.logic;
using ni.game.logic.actions;
using ni.game.logic.workqueue;
using ni.utils.str;
using rescueteam;
using UnityEngine;
using Xunit;

namespace RescueTeam.Tests
{
	// The nine level actions, run from the entities of Data/Levels/level3.
	public class ActionTests
	{
		/// <summary>
		/// Picks the index-th entity holding the role. Index 0 is the first, and the victims use 0
		/// and 1 to tell two entities of one role apart.
		/// </summary>
		private static EntityObject entity(string role, int index = 0) { return GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(Str.create(role))[index]; }
		private static Vector3 position(EntityObject e) { return e.get<EETransformData>().get(); }
		/// <summary>
		/// Gives null both when the entity has no brain and when its brain holds no task, so a test
		/// can assert that no task was set.
		/// </summary>
		private static string brainTask(EntityObject e) { BrainComponent brain = e.get<BrainComponent>(); return brain == null || brain.myTask == null ? null : brain.myTask.myName.String; }

		[Fact]
		public void runAroundMovesNearItsPlaceUntilItsWorkIsFinished()
		{
			using (TestGame game = TestGame.playing(3))
			{
				game.input("click:medicbase", "click:runner");
				EntityObject runner = entity("runner");
				Assert.Equal(3f, runner.get<SpeedComponent>().speedFunction());
				bool finished = false;
				// The |= keeps the flag true once the runner finishes, while events for other
				// entities leave it unchanged.
				GameLogic.Instance.eventManager.registerListener<FinishWorkOnItemEvent>(e => finished |= e.myEntity == runner);

				game.input("wait:1500");
				Vector3 p = position(runner);
				// At 1500 ms the runner must have left (2,2,0) yet stay within distance 1 of it.
				// The squared distance is compared with a little over 1 so that float rounding on
				// the edge does not fail the test.
				Assert.True(p != new Vector3(2, 2, 0));
				Assert.True((p.x - 2) * (p.x - 2) + (p.y - 2) * (p.y - 2) <= 1.0001f);

				// By 7500 ms all the work is finished. A further 3000 ms with no movement shows
				// the runner stopped, and the cancel flag is gone from the blackboard afterwards.
				game.input("wait:6000");
				Assert.True(finished);
				Vector3 stopped = position(runner);
				game.input("wait:3000");
				Assert.Equal(stopped, position(runner));
				Assert.Null(EntityUtils.getObjectFromBlackboard(runner, Str.create("runAroundCancelFlag")));
			}
		}

		[Fact]
		public void sendWorkerRunsToTheBlackboardTargetAndActsThere()
		{
			using (TestGame game = TestGame.playing(3))
			{
				EntityObject fireman = entity("fireman");
				EntityObject ladder = entity("ladder");
				game.input("click:fire");
				// Checked straight after the click, with no wait: the fireman is already playing
				// run0 and moving along his path.
				Assert.Equal("run0", fireman.get<EEMeshAnimator>().getDrawable().mySequence.String);
				Assert.True(fireman.get<EEPathFollower>().myIsMoving);

				game.input("wait:6000");
				// After 6000 ms he stands on (4,-2,4) and has moved on to the climb task. By then
				// firemanAtLadder is 1, the ladder's first mesh part is inactive and the
				// equipmentEntity entry is cleared.
				Assert.Equal(new Vector3(4, -2, 4), position(fireman));
				Assert.Equal("climb", brainTask(fireman));
				Assert.Equal(1, GameLogic.Instance.variablesManager.getVariableValueAsInt(Str.create("firemanAtLadder")));
				Assert.False(ladder.get<EEMeshAnimator>().getDrawable().getParts()[0].mySequencePart.isActive());
				Assert.Null(EntityUtils.getObjectFromBlackboard(fireman, Str.create("equipmentEntity")));
			}
		}

		[Fact]
		public void sendWorkerIgnoringSpotsGoesToTheDotAtTheTargetsDepth()
		{
			using (TestGame game = TestGame.playing(3))
			{
				EntityObject policeman = entity("policeman");
				game.input("click:thief");
				// The first path point is read right after the click, before any game time passes.
				Assert.Equal(new Vector3(5, -5, 9), policeman.get<EEPathFollower>().myPoints[0]);

				game.input("wait:8000");
				Assert.Equal(1, GameLogic.Instance.variablesManager.getVariableValueAsInt(Str.create("thiefCaught")));
			}
		}

		[Fact]
		public void sendWorkerWithoutAQueuedEventCompletesAtOnce()
		{
			using (TestGame game = TestGame.playing(3))
			{
				EntityObject fireman = entity("fireman");
				// With a QueueEventComponent added, the work feature's actions are run by hand
				// rather than through input. The callback must fire exactly once, with no wait.
				fireman.add(new QueueEventComponent());
				int completions = 0;
				ActionBase.processAllActions(null, fireman.get<FeatureBasedComponent>().myFeatures.getFeature(Str.create("work")).myActions, fireman, () => completions++);
				Assert.Equal(1, completions);
			}
		}

		[Fact]
		public void saveDotPositionsWaitsForItsConditionThenSavesEachDot()
		{
			using (TestGame game = TestGame.playing(3))
			{
				EntityObject ladder = entity("ladder");
				game.input("click:ladder");
				// Clicking the ladder before the fireman has arrived saves nothing.
				Assert.Null(EntityUtils.getObjectFromBlackboard(ladder, Str.create("InWorkPosition")));

				// After the same click and 6000 ms as in the sendWorker test, a second ladder
				// click stores InWorkPosition as the fireman's arrival point (4,-2,4) and
				// topPosition as (3,0,4).
				game.input("click:fire", "wait:6000", "click:ladder");
				Assert.Equal(new Vector3(4, -2, 4), EntityUtils.getObjectFromBlackboard(ladder, Str.create("InWorkPosition")));
				Assert.Equal(new Vector3(3, 0, 4), EntityUtils.getObjectFromBlackboard(ladder, Str.create("topPosition")));
			}
		}

		[Fact]
		public void insertBrainAndProcessActionsForObjectSetBrainTasks()
		{
			using (TestGame game = TestGame.playing(3))
			{
				game.input("click:alarm", "click:bell");

				Assert.Equal("panic", brainTask(entity("alarm")));
				Assert.Equal("runToWork", brainTask(entity("victim", 0)));
				Assert.Equal("runToWork", brainTask(entity("victim", 1)));
				// The bell is clicked too, but takes no brain task itself.
				Assert.Null(brainTask(entity("bell")));
			}
		}

		[Fact]
		public void startSnowPutsSnowOnTheGroundLayer()
		{
			using (TestGame game = TestGame.playing(3))
			{
				game.input("click:cloud");

				LevelObject level = LevelObject.getLevelObject();
				// The weather object hangs under the ground layer's transform, so its local
				// position is relative to that layer, while its rotation is checked in world
				// angles.
				Assert.Equal(level.GridgroundLayer.transform, level.myWeatherObject.transform.parent);
				Assert.Equal(new Vector3(0, 6, -150), level.myWeatherObject.transform.localPosition);
				Assert.Equal(new Vector3(90, 0, 0), level.myWeatherObject.transform.eulerAngles);
				Assert.False(level.myWeatherObject.TransformDataComponent.ean);
			}
		}

		[Fact]
		public void repeaterRunsItsActionsTheCountOfTheLevelString()
		{
			using (TestGame game = TestGame.playing(3))
			{
				// The count of wail tasks grows with time: 2 at 650 ms, then 3 after 2000 ms more.
				game.input("click:siren", "wait:650");
				Assert.Equal(2, game.count("entity siren: brain task wail"));

				game.input("wait:2000");
				Assert.Equal(3, game.count("entity siren: brain task wail"));

				EntityObject siren = entity("siren");
				int completions = 0;
				// Running the click feature's actions again by hand adds three more wails within
				// 2000 ms, so 3 plus 3 gives 6. The repeater calls its completion callback once
				// for the whole run.
				ActionBase.processAllActions(null, siren.get<FeatureBasedComponent>().myFeatures.getFeature(Str.create("click")).myActions, siren, () => completions++);
				game.input("wait:2000");
				Assert.Equal(6, game.count("entity siren: brain task wail"));
				Assert.Equal(1, completions);
			}
		}

		[Fact]
		public void createBaseOfWorkerRegistersTheRoleAndItsWorkers()
		{
			using (TestGame game = TestGame.playing(3))
			{
				List<string> actions = new List<string>();
				// Registered before the click so that the registerWorkerRole action event raised
				// by it is caught.
				GameLogic.Instance.eventManager.registerListener<ActionEvent>(e => actions.Add(e.ACTION));
				game.input("click:medicbase");

				Assert.Contains("registerWorkerRole", actions);
				Assert.Equal(1, UnitWorkQueue.getWorkersAtBaseCount(Str.create("medic")));
				// The role's factory is called to build a fresh medic, whose brain tree and
				// starting sequence are then checked.
				EntityObject medic = GameLogic.Instance.gameObjectDescriptorManager.getRoleFabric(Str.create("medic"))();
				Assert.Equal("runToWork", medic.get<BrainComponent>().myTree.myName.String);
				Assert.Equal("run0", medic.get<EEMeshAnimator>().getDrawable().mySequence.String);
			}
		}

		[Fact]
		public void changePartHidesThePartsContainingTheName()
		{
			using (TestGame game = TestGame.playing(3))
			{
				game.input("click:crane");

				List<MeshPart> parts = entity("crane").get<EEMeshAnimator>().getDrawable().getParts();
				// The first part is cast to MeshAnimator to read its sequence and speed. The first
				// two parts are hidden and the third stays active, and InRange accepts 10 and 20
				// themselves.
				MeshAnimator pipe = (MeshAnimator)parts[0].mySequencePart;
				Assert.False(pipe.isActive());
				Assert.False(parts[1].mySequencePart.isActive());
				Assert.True(parts[2].mySequencePart.isActive());
				Assert.Equal("work1", pipe.mySequence.String);
				Assert.InRange(pipe.getCurrentSequenceFPS(), 10, 20);
			}
		}
	}
}
