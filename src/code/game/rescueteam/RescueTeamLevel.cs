/*
 * Runs one playable level: it loads the level window texts, starts the level through a foreword,
 * dialog, start window and a "click to continue" prompt, and wires game events to sounds, boosters
 * and helicopter flights. onLoaded is the hub: it resets the speed coefficients, registers event
 * and variable listeners, and queues destroy handlers that undo them when the level goes away.
 * Boosters flow from BoosterEvent into onStartBooster and onFinishBooster, which change the static
 * speed coefficients or production speed; timed boosters schedule their own finish event.
 * Helicopters are moved by tweens that raise or lower them by EELevelObject.myHelicopterHeight and
 * park their path speed at zero meanwhile. Many fields are static, so they outlive one level
 * instance and are reset or reused on the next load.
 */
namespace rescueteam
{
	using ni.ai.b3;
	using ni.animation;
	using ni.animation.mesh;
	using ni.events;
	using ni.game;
	using ni.game.achievements;
	using ni.game.based;
	using ni.game.based.text;
	using ni.game.briefings;
	using ni.game.gameresources.events;
	using ni.game.logic;
	using ni.game.logic.actions;
	using ni.game.logic.features;
	using ni.game.logic.workqueue;
	using ni.game.logic.workqueue.events;
	using ni.game.spots;
	using ni.game.tutorial;
	using ni.game.units;
	using ni.manuscript;
	using ni.manuscript.expressions;
	using ni.manuscript.expressions.functions;
	using ni.serialization;
	using ni.ui;
	using ni.utils;
	using ni.utils.calc;
	using ni.utils.math;
	using ni.utils.str;
	using rescueteam.ui;
	using rescueteam.logic;
    using System;
    using System.Collections.Generic;
	using UnityEngine;
	
	public partial class RescueTeamLevel : EELevelObject {
		/// <summary>
		/// Keys of level strings that hold fire times; getLevelString scales only these keys, and
		/// only once the FORGE shop item is bought.
		/// </summary>
		private static List<Str> fireNames = new List<Str>{Str.create("fire1_1Time"), Str.create("fire1_2Time"), Str.create("fire1_3Time"), Str.create("fire1_4Time"), Str.create("fire1_5Time"), Str.create("fire1_6Time"), Str.create("fire1_7Time"), Str.create("fire1_8Time"), Str.create("fire1_9Time"), Str.create("fire1_10Time"), Str.create("fire2_1Time"), Str.create("fire2_2Time"), Str.create("fire2_3Time"), Str.create("fire2_4Time"), Str.create("fire2_5Time"), Str.create("fire2_6Time"), Str.create("fire2_7Time"), Str.create("fire2_8Time"), Str.create("fire2_9Time"), Str.create("fire2_10Time"), Str.create("fire3_1Time"), Str.create("fire3_2Time"), Str.create("fire3_3Time"), Str.create("fire3_4Time"), Str.create("fire3_5Time"), Str.create("fire3_6Time"), Str.create("fire3_7Time"), Str.create("fire3_8Time"), Str.create("fire3_9Time"), Str.create("fire3_10Time")};
		private static int randomIndex;
		/// <summary>
		/// Completed-task count seen at the previous TriggerEvent. It is static, so it persists
		/// across level loads and is compared with currentCountCompletedTasks to detect new
		/// completions.
		/// </summary>
		private static uint previousCountCompletedTasks = 0;
		private static uint currentCountCompletedTasks = 0;
		/// <summary>
		/// Boosters from the level's start values, kept sorted by ascending timeToEnable. A
		/// booster's position here plus one is its button index, as returned by
		/// getBoosterButtonIndex.
		/// </summary>
		private readonly List<BoosterTimePair> myBoosterNamesAndTimes = new List<BoosterTimePair>();
		/// <summary>
		/// Pending end jobs for timed boosters, indexed by the 1-based button index, so slot 0 is
		/// never used and the array has one extra slot.
		/// </summary>
		private readonly Job[] myBoosterEndJobs = new Job[rescueteam.logic.RescueTeamLogicHelper.BOOSTERS_COUNT + 1];
		private readonly Dictionary<Str, IListenerHolder> myBoosterClickListeners = new Dictionary<Str, IListenerHolder>();
		private readonly Dictionary<Str, Job> myBoosterClickJobs = new Dictionary<Str, Job>();
		/// <summary>
		/// Entity whose cross name is "herobase", captured in onEntityLoaded outside the editor;
		/// stays null if the level has none.
		/// </summary>
		public EntityObject myWorkerBase = null;
		private string myLevelWindowTitle;
		private string myLevelWindowDescription;
		private string myLevelWindowIcon;
		/// <summary>
		/// The bird holders are static and built only on the first load; each later load
		/// reactivates them, and the destroy handler deactivates them.
		/// </summary>
		private static BirdsHolder myGullHolder;
		private static BirdsHolder myEagleHolder;
		private static BirdsHolder myBird3Holder;
		private static readonly Str str_DataWindows_LevelStartWindow = Str.create("Data/Windows/LevelStartWindow");
		private static readonly Str str_effectsphere1rotate = Str.create("effectsphere1rotate");
		private static Tween myLevelStartWindowTween;
		private static IListenerHolder myGameplayPauseEventListenerHolder;
		private static TextObjectTMP myStartLevelText;
		private static Tween myStartLevelTextTween;
		/// <summary>
		/// Becomes true when the first unpause after the start prompt fires "gameplay:started";
		/// isReadyToStart reports it and showStartLevelText clears it again.
		/// </summary>
		private static bool myStartGameplay = false;
		/// <summary>
		/// Fog overlay shown while the level start window is open; removeFog destroys it and clears
		/// this so a second call does nothing.
		/// </summary>
		private static BaseObject fogScreen = null;
		public static LevelStartWindow myLevelStartWindow;
		private static MeshAnimator mySpecialSelector;
		private Tween mySpecialSelectorTween;
		private Job myStartDialogJob;
		private Dialog myStartDialog;
		private IListenerHolder myPauseWindowListener;

		/// <summary>
		/// Used as the z value of a helicopter's last path point, so its final leg runs on this
		/// layer.
		/// </summary>
		public static int myHelicopterFlightLayer = 25;
		/// <summary>
		/// The speed coefficients are static and reset to 1 in onLoaded; boosters raise some run
		/// coefficients and onFinishBooster puts them back to 1. Helicopter tween durations are
		/// divided by myHelicopterRunSpeedCoeff, so a value of 2 halves them.
		/// </summary>
		public static float myHelicopterRunSpeedCoeff = 1.0f;
		public static float myHelicopterJobSpeedCoeff = 1.0f;
		public static float myBoatRunSpeedCoeff = 1.0f;
		public static float myBoatJobSpeedCoeff = 1.0f;
		public static float myBulldozerRunSpeedCoeff = 1.0f;
		public static float myBulldozerJobSpeedCoeff = 1.0f;
		public static float myCraneRunSpeedCoeff = 1.0f;
		public static float myCraneJobSpeedCoeff = 1.0f;
		public static float myLiftCabineRunSpeedCoeff = 1.0f;
		public static float myLiftCabineJobSpeedCoeff = 1.0f;
		public static float myPlaneRunSpeedCoeff = 1.0f;
		public static float myPlaneJobSpeedCoeff = 1.0f;
		public static float myTrainRunSpeedCoeff = 1.0f;
		public static float myTrainJobSpeedCoeff = 1.0f;
		public static float myFiremanJobSpeedCoeff = 1.0f;
		public static float myMedicJobSpeedCoeff = 1.0f;
		public static float myPolicemanJobSpeedCoeff = 1.0f;
		private static readonly Str strHerobase = Str.create("herobase");
		private static readonly Str str_liftcable = Str.create("liftcable");

		/// <summary>
		/// Maps each craftable item to the parts it needs with their counts; every entry here needs
		/// one each of three parts.
		/// </summary>
		public static readonly Dictionary<Str, List<Pair<Str, int>>> myCraftMap = new Dictionary<Str, List<Pair<Str, int>>>
		{
			{ Str.create("capsulemachine"), new List<Pair<Str, int>> { new Pair<Str, int>( Str.create("energyconverter"), 1 ), new Pair<Str, int>( Str.create("fans"), 1 ), new Pair<Str, int>( Str.create("catapult"), 1 ) } },
			{ Str.create("rt12flamethrower"), new List<Pair<Str, int>> { new Pair<Str, int>( Str.create("rt12flamethrowerpart1"), 1 ), new Pair<Str, int>( Str.create("rt12flamethrowerpart2"), 1 ), new Pair<Str, int>( Str.create("rt12flamethrowerpart3"), 1 ) } },
			{ Str.create("bugradar"), new List<Pair<Str, int>> { new Pair<Str, int>( Str.create("earthradarscreen"), 1 ), new Pair<Str, int>( Str.create("earthradar"), 1 ), new Pair<Str, int>( Str.create("radarpart1"), 1 ) } }
		};

		/// <summary>
		/// Collectible variables; registerCollectiblesCheckers fires CollectibleFoundEvent once a
		/// variable turns positive.
		/// </summary>
		private static List<Str> rarePlants = new List<Str> { Str.create("evidenceTag0"), Str.create("evidenceTag1"), Str.create("evidenceTag2"), Str.create("evidenceTag3"), Str.create("evidenceTag4"), Str.create("evidenceTag5"), Str.create("evidenceTag6"), Str.create("evidenceTag7"), Str.create("evidenceTag8"), Str.create("evidenceTag9"), Str.create("evidenceTag10"), Str.create("evidenceTag11"), Str.create("evidenceTag12"), Str.create("evidenceTag13"), Str.create("evidenceTag14"), Str.create("evidenceTag15"), Str.create("evidenceTag16"), Str.create("evidenceTag17"), Str.create("evidenceTag18"), Str.create("evidenceTag19") };

		/// <summary>
		/// Entity roles paired with the variables that addSoundOnLvl watches to stop each level's
		/// ambient sound; the three sand roles share sandfogVar.
		/// </summary>
		private static readonly Str snake = Str.create("snake");
		private static readonly Str maroder = Str.create("maroder");
		private static readonly Str sandfog = Str.create("sandfog");
		private static readonly Str sandwirl = Str.create("sandwirl");
		private static readonly Str barrier26 = Str.create("barrier26");
		private static readonly Str lightingrod = Str.create("lightingrod");
		private static readonly Str snakeVar = Str.create("snakeKill");
		private static readonly Str maroderVar = Str.create("maroderOnLvl");
		private static readonly Str sandfogVar = Str.create("installationscentistOff");
		private static readonly Str lightingrodVar = Str.create("lightingrodActivated");

		private static readonly Str str_manLogicForLiftAvailable = Str.create("manLogicForLiftAvailable");
		private static readonly Str str_liftArrivedHome = Str.create("liftArrivedHome");
		/// <summary>
		/// Zero while no person is waiting for the lift; the first purchase on a waiting person
		/// sets it to 1 and locks all lift holders until liftArrivedHome turns positive.
		/// </summary>
		private int myPersonsWaitingLiftCounter = 0;
		/// <summary>
		/// Entities with role manLogicForLiftAvailable, gathered once on the first lift purchase
		/// and reused after that.
		/// </summary>
		private EntityObject[] myLiftTargets;
		/// <summary>
		/// Name under which helicopterLanding stores its tween, so WorkerFreeEvent can tell that a
		/// landing is still running.
		/// </summary>
		private static readonly Str str_landingTween = Str.create("landingTween");

		public static readonly Str str_tutorial_ = Str.create("tutorial_");

		private static readonly DarkenAllObjects darkenAllObjects = new DarkenAllObjects();
		private static readonly RemoveDarkenAllObjects removeDarkenAllObjects = new RemoveDarkenAllObjects();
		private List<EntityObject> myBoosterUpgradeEntitiesList;
		private IListenerHolder myAddLabelActionEventListenerHolder;
		private IListenerHolder myBoosterRemoveBlockersListenerHolder;
		private IListenerHolder myBoosterUpgradeProductionListenerHolder;

		private static readonly Str str_effectResPickupName = Str.create("effectrespickup");
		private static readonly Str str_effectDotName = Str.create("effectdot");


		/// <summary>
		/// True once showStartLevelText has registered the pause listener that ends the
		/// click-to-start wait, and false again after the destroy handler removes it.
		/// </summary>
		public static bool isGameplayPauseEventListenerInitialized()
		{
			return myGameplayPauseEventListenerHolder != null;
		}

		public override void prepareForEditor(int xSize, int ySize)
		{
			prepareStructure(null);
		}

		public override bool isReadyToStart() {
			return myStartGameplay;
		}

		public override void setReadyToStart(bool value) {
			myStartGameplay = value;
		}

		public string getLevelWindowTitle()
		{
			return myLevelWindowTitle;
		}
		
		public string getLevelWindowDescription()
		{
			return myLevelWindowDescription;
		}
			
		public string getLevelWindowIcon()
		{
			return myLevelWindowIcon;
		}

		/// <summary>
		/// Users named as the newbie profile get an extra amount, read by the key
		/// "NewbieMode3StarsExtraTime", added to the base three-star time; everyone else gets the
		/// base time.
		/// </summary>
		public override float getLevel3StarsTime()
		{
			if (GameLogic.Instance.userProfilesManager.getCurrentUserName() == RescueTeamStrings.str_newbie)
				return base.getLevel3StarsTime () + A.d.C("NewbieMode3StarsExtraTime");
			return base.getLevel3StarsTime();
		}

		/// <summary>
		/// Writes only the window fields that are non-empty, then lets the base class write its own
		/// data, so absent keys fall back to defaults on load.
		/// </summary>
		public override void serialize(JsonSerializer serializer)
		{
			if (!string.IsNullOrEmpty(myLevelWindowTitle))
            {
				serializer.add("levelWindowTitle", myLevelWindowTitle);
            }

			if (!string.IsNullOrEmpty(myLevelWindowDescription))
            {
				serializer.add("levelWindowDescription", myLevelWindowDescription);
            }

			if (!string.IsNullOrEmpty(myLevelWindowIcon))
            {
				serializer.add("levelWindowIcon", myLevelWindowIcon);
            }

			base.serialize (serializer);
		}

		/// <summary>
		/// Base data is read first because the defaults below use getLevelNum. An empty or missing
		/// title or description becomes a placeholder key, e.g. level 7 gets "%levelWindowTitle7%"
		/// and "%levelWindowDescription7%"; the icon keeps "" when absent.
		/// </summary>
		protected override void _unSerializeImpl(JsonSerializer serializer, bool callOnCreate)
		{
			base._unSerializeImpl(serializer, callOnCreate);

			myLevelWindowTitle = serializer.getString("levelWindowTitle", "");
			if (string.IsNullOrEmpty(myLevelWindowTitle))
			{
				myLevelWindowTitle = "%levelWindowTitle" + getLevelNum().ToString() + "%";
			}

			myLevelWindowDescription = serializer.getString("levelWindowDescription", "");
			if (string.IsNullOrEmpty(myLevelWindowDescription))
			{
				myLevelWindowDescription = "%levelWindowDescription" + getLevelNum().ToString() + "%";
			}

			myLevelWindowIcon = serializer.getString("levelWindowIcon", "");
		}

		protected override void onEntityLoaded(int layer, EntityObject entity) {
			base.onEntityLoaded(layer, entity);
			// The component is fetched before the editor check, but it is only used outside the
			// editor.
			CrossComponent reusableCross = entity.get<CrossComponent>();
			if (Starter.isEditor())
				return;
			if (reusableCross.getName() == strHerobase)
			{
				myWorkerBase = entity;
				return;
			}
			// Lift cables are made fully transparent on load, and updateShader is called so the
			// alpha change takes effect.
			if (reusableCross.getName() == str_liftcable)
			{
				EELiftCableRenderer reusableLCR = entity.get<EELiftCableRenderer>();
				reusableLCR.getDrawable().rendererHolder.setAlpha(0);
				reusableLCR.getDrawable().rendererHolder.updateShader();
			}
			
		}

		private static void addFog()
		{
			fogScreen = GameLogic.Instance.windowManager.createFogScreen(WindowType.System);
			fogScreen.name = "fog: levelLoaded";
		}

		private static void removeFog()
		{
			if (fogScreen != null)
			{
				fogScreen.destroy();
				fogScreen = null;
			}
		}

		/// <summary>
		/// Coefficients are reset before base.onLoaded so the statics do not keep booster values
		/// from an earlier level.
		/// </summary>
		public override void onLoaded()
		{
			EELevelObject.myWorkerRunSpeedCoeff = 1.0f;
			EELevelObject.myWorkerJobSpeedCoeff = 1.0f;
			EELevelObject.myCharacterRunSpeedCoeff = 1.0f;
			EELevelObject.myCharacterJobSpeedCoeff = 1.0f;
			myHelicopterRunSpeedCoeff = 1.0f;
			myHelicopterJobSpeedCoeff = 1.0f;
			myBoatRunSpeedCoeff = 1.0f;
			myBoatJobSpeedCoeff = 1.0f;
			myBulldozerRunSpeedCoeff = 1.0f;
			myBulldozerJobSpeedCoeff = 1.0f;
			myCraneRunSpeedCoeff = 1.0f;
			myCraneJobSpeedCoeff = 1.0f;
			myLiftCabineRunSpeedCoeff = 1.0f;
			myLiftCabineJobSpeedCoeff = 1.0f;
			myPlaneRunSpeedCoeff = 1.0f;
			myPlaneJobSpeedCoeff = 1.0f;
			myTrainRunSpeedCoeff = 1.0f;
			myTrainJobSpeedCoeff = 1.0f;
			myFiremanJobSpeedCoeff = 1.0f;
			myMedicJobSpeedCoeff = 1.0f;
			myPolicemanJobSpeedCoeff = 1.0f;
			base.onLoaded ();

			GameLogic.Instance.variablesManager.getVariable(SystemStrings.str_IsTutorialActive).setValue(0); //never remove this

			// After the foreword, a stored briefing delegate takes over and is cleared so it runs
			// once. Otherwise the screen is fogged and, 100 ms later, achievements, the
			// first-click wait and task listening start.
			MF.windowsHelperLogic.processForeword(getWindowName(), () => {
				Job processBriefingJob = MF.windowsHelperLogic.getBriefingCompletedDelegate();
				if (processBriefingJob != null) {
					MF.windowsHelperLogic.setBriefingCompletedDelegate(null);
					processBriefingJob();
					return;
				}

				MF.screenHelper.fogScreen(true);
				GameLogic.Instance.stage.getTImer().CallDelayed(100, () => {
					AchieveManager.startListen(getLevelNum());

					EELevelObject.myWaitForFirstClick = true;

					startTasksListening();
				}, "gameplay:started");
			});

			// In the editor, setup stops here and none of the gameplay listeners below are
			// registered.
			if (Starter.isEditor())
				return;

			if (myEagleHolder == null)
            {
				myEagleHolder = new BirdsHolder();
				// The setup arguments are passed as they stand; the three holders differ in mesh
				// name, sequence and the numeric values given.
				myEagleHolder.setup(Str.create("birds1"), SystemStrings.str_run1, 29, 30000, 60000, 0.025f, 1.0f, 1.2f); 
			}
			myEagleHolder.activate();
			
			if (myGullHolder == null)
			{
				myGullHolder = new BirdsHolder();
				myGullHolder.setup(Str.create("birds2"), SystemStrings.str_run1, 29, 10000, 60000, 0.025f, 0.5f, 0.7f); 
			}
			myGullHolder.activate();

			if (myBird3Holder == null)
			{
				myBird3Holder = new BirdsHolder();
				myBird3Holder.setup(Str.create("birds3"), SystemStrings.str_run0, 29, 50000, 60000, 0.025f, 0.5f, 0.7f); 
			}
			myBird3Holder.activate();

			// Levels without foreword comics darken everything and open the tutorial fog, then
			// show a start dialog or the level start window after 1200 ms.
			if (Comics.getForewordComics(getWindowName()) == null) {
				darkenAllObjects.execute (null, Time.deltaTime);
				TutorialManager.openFogScreen ();
				bool wasTutorialFogScreen = true;
				// While the pause window is open, a pending dialog start is cancelled and the
				// tutorial fog is closed; on closing, the fog comes back only if it was open
				// before. wasTutorialFogScreen carries that state between the two calls.
				myPauseWindowListener = GameLogic.Instance.eventManager.registerListener<PauseWindowEvent>((evt) => {
					if (evt.isOpen) {
						if (myStartDialogJob != null && !myStartDialogJob.isCompleted)
							GameLogic.Instance.stage.getTImer().kill(myStartDialogJob);
						wasTutorialFogScreen = TutorialManager.isFogScreenOpened ();
						if (wasTutorialFogScreen) {
							TutorialManager.closeFogScreen ();
						}
					} else {
						if (myStartDialogJob != null && myStartDialogJob.isCompleted)
							GameLogic.Instance.stage.getTImer().CallDelayed(myStartDialogJob);
						if (wasTutorialFogScreen && !TutorialManager.isFogScreenOpened ()) {
							TutorialManager.openFogScreen ();
						}
					}
				});
				myStartDialog = Dialog.getDialog (getWindowName (), Str.create ("startDialog"));
				// The job kills and clears itself first, so the pause listener and the destroy
				// handler no longer see it as pending. With no "startDialog" for this window, the
				// pause listener is dropped and the start window opens at once.
				myStartDialogJob = GameLogic.Instance.stage.getTImer().CallDelayed(1200, () => {
					GameLogic.Instance.stage.getTImer().kill(myStartDialogJob);
					myStartDialogJob = null;
					if (myStartDialog != null) {
						MF.windowsHelperLogic.processDialog (myStartDialog, onStartDialogCompleted);
					} else {
						if (myPauseWindowListener != null) {
							myPauseWindowListener.unlisten ();
						}
						TutorialManager.closeFogScreen ();
						showLevelStartWindow ();
					}
				}, "DialogStarterJob"); 
			}

			// Each produced resource adds its amount to the variable of the same name, if one
			// exists; resources without a variable are ignored.
			listenEvents<ResourceProducedEvent> ((evt) => {
				CalcVarBase varBase = GameLogic.Instance.variablesManager.tryGetVariable(evt.RESOURCE_NAME);
				if (varBase != null) {
					varBase.inc(evt.AMOUNT);
				}
			});

			// Only scripts of the tutorial type get the hook that can cut a tutorial short when
			// hints are switched off.
			for (int i = 0; i < myScripts.Count; i++) {
				Manuscript script = myScripts[i];
				if (script.getType() == SystemStrings.str_tutorial)
				{
					script.addAfterCommandExecuteDelegate(new Manuscript.AfterCommandExecuteDelegate(afterTutorialCommandExecuteHolder));
				}
			}

			// Undoes on destroy what this level and its start flow set up: birds, start text,
			// booster listeners, start window, dialog, pause listeners and the selector.
			// Achievements are saved only when the level was left incomplete.
			addDestroyHandler(
				() => {
					myEagleHolder.deactivate();
					myGullHolder.deactivate();
					myBird3Holder.deactivate();

					if(myStartLevelText != null)
					{
						myStartLevelText.setActive(false);
					}

					MF.animator.removeTween(myStartLevelTextTween);

					if (myAddLabelActionEventListenerHolder != null)
					{
						myAddLabelActionEventListenerHolder.unlisten();
						myAddLabelActionEventListenerHolder = null;
					}
					if (myBoosterRemoveBlockersListenerHolder != null)
					{
						myBoosterRemoveBlockersListenerHolder.unlisten();
						myBoosterRemoveBlockersListenerHolder = null;
					}
					if (myBoosterUpgradeProductionListenerHolder != null)
					{
						myBoosterUpgradeProductionListenerHolder.unlisten();
						myBoosterUpgradeProductionListenerHolder = null;
					}

					MF.animator.removeTween(myLevelStartWindowTween);
					if (myLevelStartWindow != null)
					{
						myLevelStartWindow.removeOnHideDelegate(showStartLevelText);
						myLevelStartWindow.hideNow();
					}

                    GameLogic.Instance.stage.getTImer().kill(myStartDialogJob);
                    myStartDialogJob = null;

                    if (myStartDialog != null && !myStartDialog.myIsFinished)
                    {
                        myStartDialog.finish();
                    }

                    if (myGameplayPauseEventListenerHolder != null)
					{
						myGameplayPauseEventListenerHolder.unlisten();
						myGameplayPauseEventListenerHolder = null;
					}
					if (myPauseWindowListener != null)
					{
						myPauseWindowListener.unlisten();
						myPauseWindowListener = null;
					}

					removeSpecialSelector ();

					AchieveManager.stopListen();
					if (!isCompleted()) {
						AchieveManager.save("achieve");
						MF.storager.save(false);
					}
				}
			);

			// The worker factory builds an animated entity named after the current user profile,
			// gives it the run-to-work behaviour tree and starts it in run0.
			GameLogic.Instance.gameObjectDescriptorManager.registerRoleFabric(SystemStrings.str_worker, () =>
			{
				EntityObject worker = createEntityForAnimator(GameLogic.Instance.userProfilesManager.getCurrentUserName(), SystemStrings.str_run0, null, SequenceSwitchType.Normal);
				UnitsManager.insertBrain(worker, AIEngine.getBTree(SystemStrings.str_runToWork));
				worker.get<EEMeshAnimator>().getDrawable().setSequence(SystemStrings.str_run0, SequenceSwitchType.Normal);
				return worker;
			});

			// The helicopter factory uses the same behaviour tree but starts in work0.
			GameLogic.Instance.gameObjectDescriptorManager.registerRoleFabric(RescueTeamStrings.str_helicopter, () =>
			{
				EntityObject helicopter = createEntityForAnimator(RescueTeamStrings.str_heli, SystemStrings.str_work0, null, SequenceSwitchType.Normal);
				UnitsManager.insertBrain(helicopter, AIEngine.getBTree(SystemStrings.str_runToWork));
				EEMeshAnimator reusableMA = helicopter.get<EEMeshAnimator>();
				reusableMA.getDrawable().setSequence(SystemStrings.str_work0, SequenceSwitchType.Normal);
				return helicopter;
			});

			// The worker pool is sized from the worker variable's value, truncated to int.
			CalcVarBase workerVar = GameLogic.Instance.variablesManager.getVariable (SystemStrings.str_worker);
			UnitWorkQueue.registerWorkersAmount(SystemStrings.str_worker, (int)workerVar.getValue ());

			// Each booster start or finish is also broadcast as an ActionEvent such as
			// "boosterstart:booster.gather" before its effect is applied.
			listenEvents<BoosterEvent> ((evt) => {
				if (evt.isStarted) {
					GameLogic.Instance.eventManager.fireEvent<ActionEvent>(new ActionEvent("boosterstart:" + evt.boosterName.String));
					onStartBooster(evt.boosterName);
				} else {
					GameLogic.Instance.eventManager.fireEvent<ActionEvent>(new ActionEvent("boosterfinish:" + evt.boosterName.String));
					onFinishBooster(evt.boosterName);
				}
			});

			registerListenersforVehicles();
			// The ozonizer time variable is 2000 once the old oxygenizer item is bought and 4000
			// otherwise.
			if (RescueTeamLogicHelper.isShopItemPurchased((int)ShopItems.OXIGENIZER_OLD))
			{
				GameLogic.Instance.variablesManager.setVariableValue(Str.create("ozonizertimevar"), 2000);
			}
			else
			{
				GameLogic.Instance.variablesManager.setVariableValue(Str.create("ozonizertimevar"), 4000);
			}

			// Every start value whose name contains "booster." and has a non-null value becomes a
			// BoosterTimePair.
			if (startValues != null)
			{
				List<Variable> variableList = startValues.getVariablesList();
				for (int i = 0; i < variableList.Count; i++)
				{
					Str varString = variableList[i].getName();
					if (varString.String.Contains("booster."))
					{
						object varValue = variableList[i].getValue();
						if (varValue != null)
						{
							var pair = new BoosterTimePair();
							pair.boosterName = varString;
							pair.timeToEnable = TypeConvert.asFloat(varValue);
							// order by timeToEnable
							for (int j = 0; j <= myBoosterNamesAndTimes.Count; j++)
							{
								if (j == myBoosterNamesAndTimes.Count)
								{
									myBoosterNamesAndTimes.Add(pair);
									break;
								}
								else
								{
									if (pair.timeToEnable < myBoosterNamesAndTimes[j].timeToEnable)
									{
										myBoosterNamesAndTimes.Insert(j, pair);
										break;
									}
								}
							}
						}
					}
				}
			}

			addSpecialSelectorToWorkerBase();

			listenEvents<CantDoActionsEvent> ((evt) => {
				GameLogic.Instance.soundManager.play("path_blocked", false, 8, false);
			});

			// Recounts completed tasks on every trigger and plays the task sound only when the
			// count went up, so triggers that complete nothing stay silent.
			listenEvents<TriggerEvent> ((evt) => {
				currentCountCompletedTasks = 0;
				for (int i = 0; i < getTasksCount(); i++) {
					if (getTask(i).isComplete()) {
						currentCountCompletedTasks++;
					}
				}
				if (currentCountCompletedTasks > previousCountCompletedTasks) {
					GameLogic.Instance.soundManager.play("task_completed", false, 8, false);
				}
				previousCountCompletedTasks = currentCountCompletedTasks;
			});

			listenEvents<BoosterEvent> ((BoosterEvent evt) => {
				if (evt.isStarted) {
					// Only boosters found in myBoosterNamesAndTimes (index > 0) play the
					// activation sound.
					int boosterIndex = getBoosterButtonIndex(evt.boosterName);
					if(boosterIndex > 0) GameLogic.Instance.soundManager.play("craft_activated", false, 8, false);
				}
			});

			listenEvents<BoosterAvailableEvent> ((BoosterAvailableEvent evt) => {
				GameLogic.Instance.soundManager.play("craft_activated", false, 8, false);
			});

			listenEvents<CheckMarkEvent> ((CheckMarkEvent evt) => {
				if (evt.isAdded) GameLogic.Instance.soundManager.play("queue_add", false, 8, false);
				if (evt.isCanceled) GameLogic.Instance.soundManager.play("queue_remove", false, 8, false);
			});

			listenEvents<HouseBuildReadyEvent> ((HouseBuildReadyEvent evt) => {
				GameLogic.Instance.soundManager.play("building_ready", false, 8, false);
			});

			myPersonsWaitingLiftCounter = 0;

			listenEvents<DoActionsEvent> ((DoActionsEvent evt) => {
				// Only the first purchase on a waiting person, while the counter is zero, locks
				// the lift holders; later purchases before the lift returns do nothing here.
				if (evt.feature.getName() == SystemStrings.str_buyObject && EntityUtils.getRole(evt.entity) == str_manLogicForLiftAvailable && myPersonsWaitingLiftCounter == 0) {
					myPersonsWaitingLiftCounter++;
					if (myLiftTargets == null) {
						List<EntityObject> holders = GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(str_manLogicForLiftAvailable);
						myLiftTargets = new EntityObject[holders.Count];
						for (int i = 0; i < holders.Count; i++) {
							myLiftTargets[i] = holders[i];
						}
					}

					for (int i = 0; i < myLiftTargets.Length; i++) {
						if (EntityUtils.isEntityValid(myLiftTargets[i])) {
							EntityUtils.disableClickActions(myLiftTargets[i]);
						}
					}
				}
			});

			// Any positive liftArrivedHome value clears the counter and re-enables clicks on the
			// cached holders that are still valid.
			ulong listenerId = GameLogic.Instance.variablesManager.getVariable(str_liftArrivedHome).addValueListener((value, oldValue, newValue) => {
				if (TypeConvert.asInt(newValue) > 0) {
					myPersonsWaitingLiftCounter = 0;
					if (myLiftTargets != null) {
						for (int i = 0; i < myLiftTargets.Length; i++) {
							if (EntityUtils.isEntityValid(myLiftTargets[i])) {
								EntityUtils.enableClickActions(myLiftTargets[i]);
							}
						}
					}
				}
			});

			// The value listener is removed by id on destroy, since the variable can outlive this
			// level.
			addDestroyHandler(new HookHandler(()=>{
				GameLogic.Instance.variablesManager.getVariable(str_liftArrivedHome).removeValueListener(listenerId);
			}));

			addSoundListeners();
			registerCraftCheckers();
			registerCollectiblesCheckers();
		}

		/// <summary>
		/// Each collectible variable gets a listener that fires CollectibleFoundEvent whenever its
		/// new value is positive, so each increase fires again. A destroy handler removes the
		/// listener.
		/// </summary>
		private void registerCollectiblesCheckers()
		{
			for (int i = 0; i < rarePlants.Count; i++)
			{
				// Copied into a local so each closure keeps its own variable name instead of
				// reading the loop index.
				Str resultName = rarePlants[i];
				CalcVarBase partVar = GameLogic.Instance.variablesManager.getVariable(resultName);
				ulong listenerId = partVar.addValueListener((partCalcVar, value, newValue) =>
				{
					if (newValue > 0)
					{
						GameLogic.Instance.eventManager.fireEvent(new CollectibleFoundEvent(resultName, true));
					}
				});
				addDestroyHandler(new HookHandler(()=>{
					partVar.removeValueListener(listenerId);
				}));
			}
		}

		/// <summary>
		/// Maps worker roles to sounds for being sent out and parked; roles not listed play
		/// nothing. Agents share the policeman's send sound, and all people share "worker_in" when
		/// parked.
		/// </summary>
		private void addSoundListeners()
		{
			listenEvents<WorkerSentEvent> ((evt) => {
				string role = evt.myWorkerRole.String;
				if (role == "worker") {
					GameLogic.Instance.soundManager.play("worker_out", false, 2);
				} else if (role == "fireman") {
					GameLogic.Instance.soundManager.play("firefighter_out0", false, 3);
				} else if (role == "policeman") {
					GameLogic.Instance.soundManager.play("cop_out", false, 3);
				} else if (role == "medic") {
					GameLogic.Instance.soundManager.play("medic_out", false, 3);
				} else if (role == "agent") {
					GameLogic.Instance.soundManager.play("cop_out", false, 3);
				} else if (role == "gooddog") {
					GameLogic.Instance.soundManager.play("dog_happily_barking", false, 1);
				} else if (role == "cranemachine") {
					GameLogic.Instance.soundManager.play("construction_crane_apart", false, 0);
				} else if (role == "bulldozer") {
					GameLogic.Instance.soundManager.play("machine", false, 0);
				} else if (role == "boat") {
					GameLogic.Instance.soundManager.play("boat_start", false, 0);
				}
			});

			listenEvents<WorkerParkedEvent> ((evt) => {
				string role = evt.myWorkerRole.String;
				if (role == "worker") {
					GameLogic.Instance.soundManager.play("worker_in", false, 2);
				} else if (role == "fireman") {
					GameLogic.Instance.soundManager.play("worker_in", false, 3);
				} else if (role == "policeman") {
					GameLogic.Instance.soundManager.play("worker_in", false, 3);
				} else if (role == "medic") {
					GameLogic.Instance.soundManager.play("worker_in", false, 3);
				} else if (role == "gooddog") {
					GameLogic.Instance.soundManager.play("worker_in", false, 1);
				} else if (role == "boat") {
					GameLogic.Instance.soundManager.play("boat_stop", false, 0);
				}
			});

			// Ambient sounds for hazards present on the level. Passing 1 as the last argument
			// makes the sound stop once the shared variable reaches 1, whatever the number of
			// entities.
			addSoundOnLvl(snake, snakeVar, "snake");
			addSoundOnLvl(maroder, maroderVar, "maroder");
			addSoundOnLvl(sandfog, sandfogVar, "tornado", 1);
			addSoundOnLvl(sandwirl, sandfogVar, "tornado", 1);
			addSoundOnLvl(barrier26, sandfogVar, "tornado", 1);
			addSoundOnLvl(lightingrod, lightingrodVar, "lighting");
		}

		/// <summary>
		/// Does nothing when no entity has the role. Otherwise a 25000 ms sound job is scheduled
		/// and killed once calcVarName reaches objectsCount, which is specialCount if positive,
		/// else the entity count. Example: three snakes stop the sound once snakeKill reaches 3.
		/// </summary>
		private void addSoundOnLvl(Str role, Str calcVarName, string soundName = null, int specialCount = 0)
		{
			List<EntityObject> entities = GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(role);
			if(entities.Count > 0)
			{
				Job soundJob = GameLogic.Instance.gameTimer.CallDelayed(25000, () =>  { GameLogic.Instance.soundManager.play(soundName, false, 0); }, "soundOnLvl", true);

				CalcVarBase calcVarBase = GameLogic.Instance.variablesManager.getVariable(calcVarName);
				int objectsCount = specialCount > 0 ? specialCount : entities.Count;
				ulong calcVarBaseListenerId = calcVarBase.addValueListener((calcVar, oldValue, newValue) => {
					if(TypeConvert.asInt(newValue) >= objectsCount)
					{
						GameLogic.Instance.gameTimer.kill(soundJob);
					}
				});

				addDestroyHandler(new HookHandler(()=>{
					calcVarBase.removeValueListener(calcVarBaseListenerId);
				}));
			}
		}

		private void registerListenersforVehicles()
		{
			// A helicopter reported free while its landing tween still runs is marked busy again,
			// so it is not dispatched in mid-landing.
			listenEvents<WorkerFreeEvent>((evt) =>
			{
				if (evt.ROLE == RescueTeamStrings.str_helicopter)
				{
					Tween landingTween = EntityUtils.getTweenFromTweenComponent(evt.myWorker, str_landingTween);
					if (landingTween != null && MF.animator.isPerforming(landingTween))
					{
						UnitWorkQueue.busyWorker(evt.ROLE, evt.myWorker);
					}
				}
			});

			// Transport workers finishing on luggage hide it and keep it on their blackboard;
			// dropLuggage later places and shows it.
			listenEvents<FinishWorkOnItemEvent> ((evt) => {
				if (evt.myWorker.get<HelperComponent>().myHelperRoles.Contains(RescueTeamStrings.str_transport)) {
					if (evt.myEntity.get<HelperComponent>().myHelperRoles.Contains(RescueTeamStrings.str_luggage))
					{
						EntityUtils.showEntity(false, evt.myEntity);
						EntityUtils.setBlackboardValue(evt.myWorker, RescueTeamStrings.str_luggage, evt.myEntity);
					}
				}

				// heli is finishing work
				if (EntityUtils.getRole(evt.myWorker).String.Contains("helicopter"))
				{
					SendCharacterTargetSpeedDelegate speedOriginalDelegate = evt.myWorker.get<SendCharacterTargetSpeedComponent>().mySpeedDelegate;
					
					// make heli take off
					helicopterTakeOff(evt.myWorker, speedOriginalDelegate);
				}
			});

			listenEvents<SendCharacterActionEvent>((evt) =>
			{
				EntityObject entity = evt.myEntity as EntityObject;
				if (entity != null)
				{
					Str entityRole = EntityUtils.getRole(entity);

					// shift the shadow down by the helicopter height
					if (entityRole == RescueTeamStrings.str_helicopterOutOfScreen)
					{
						// The shadow shift runs on the next timer tick, delayed 0 ms, so that it
						// happens after the current event handling.
						GameLogic.Instance.stage.getTImer().CallDelayed(0, () =>
						{
							BaseObject reusableShadow = entity.get<EEMeshAnimator>().getDrawable().getShadow();
							if (reusableShadow != null)
							{
								Vector3 reusableVec = reusableShadow.transform.localPosition;
								reusableShadow.transform.localPosition = new Vector3(reusableVec.x, reusableVec.y - EELevelObject.myHelicopterHeight, reusableVec.z);
							}
						}, "SetShadowPositionJob");
					}
					// The last path point is raised to flight height, and arrival triggers a
					// landing on the target's owner dot.
					if (entityRole.String.Contains("helicopter"))
					{
						// make heli move
						EEPathFollower pathFollowerComponent = entity.get<EEPathFollower>();
						helicopterSetTargetPositionAltitudeAndDistance(pathFollowerComponent, 0.0f);
						
						pathFollowerComponent.onFinish = () => {
							SendCharacterTargetSpeedDelegate speedOriginalDelegate = entity.get<SendCharacterTargetSpeedComponent>().mySpeedDelegate;
							// helicopter landing on target
							helicopterLanding(entity, speedOriginalDelegate, evt.myTarget, SystemStrings.str_owner);
						};
					}
				}
			});

			listenEvents<SendCharacterToBaseEvent>((evt) =>
			{
				if (EntityUtils.getRole(evt.myEntity).String.Contains("helicopter"))
				{
					EEPathFollower pathFollowerComponent = evt.myEntity.get<EEPathFollower>();
					// The last path point is first moved to the base's owner dot on the flight
					// layer, then raised by helicopterSetTargetPositionAltitudeAndDistance.
					int lastPoint = pathFollowerComponent.myPoints.Count;
					if (lastPoint > 0)
					{
						Vector3 reusableVec = EntityUtils.getDotPositionAtEntity(evt.myTarget, SystemStrings.str_owner);
						pathFollowerComponent.myPoints[lastPoint - 1] = new Vector3(reusableVec.x, reusableVec.y, myHelicopterFlightLayer);
					}
					
					helicopterSetTargetPositionAltitudeAndDistance(pathFollowerComponent, 0.0f);
					
					pathFollowerComponent.onFinish = () => { 

						// slow the rotor animation down
						EEMeshAnimator meshAnimatorComponent = evt.myEntity.get<EEMeshAnimator>();
						MeshAnimator meshAnimator = meshAnimatorComponent.getDrawable();
						GameLogic.Instance.stage.getTImer().CallDelayed(0, () =>
						{ 
								meshAnimator.setSequence(SystemStrings.str_work1, SequenceSwitchType.Normal);
								// The rotor frame rate falls linearly from its current value to 4
								// over the stop-engine time, scaled by the helicopter speed
								// coefficient.
								MF.animator.addTween(new TFloat(A.d.c("helicopterStopEngineTime") / myHelicopterRunSpeedCoeff, meshAnimator.getCurrentSequenceFPS(), 4.0f, TweenFunctions.linear, (value) => {
									int fps = TypeConvert.asInt(value);
									meshAnimator.setCurrentSequenceFPS(fps);
								}));
						}, "SetHelicopterAnimationJob");

						// land the helicopter at the base
						SendCharacterTargetSpeedDelegate speedOriginalDelegate = evt.myEntity.get<SendCharacterTargetSpeedComponent>().mySpeedDelegate;
						helicopterLanding(evt.myEntity, speedOriginalDelegate, evt.myTarget, SystemStrings.str_owner, 0.0f, () => {

							// restore the parked animation
							meshAnimator.setSequence(SystemStrings.str_work0, SequenceSwitchType.Normal);

							dropLuggage(evt);
					   });
					};
				}
				else
				{
					// when item will be placed make it visible
					if (evt.myEntity.get<HelperComponent>().myHelperRoles.Contains(RescueTeamStrings.str_transport)) {
						evt.myEntity.get<EEPathFollower>().onFinish = () => {
							dropLuggage(evt);
						};
					}
				}
			});

			listenEvents<WorkerBaseFeatureEvent>((evt) => {
				if (EntityUtils.getRole(evt.myWorker).String.Contains("helicopter"))
				{
					// Helicopters return to the helipad with the shortest path from their current
					// spot; with no helipad the feature's base is left unchanged.
					List<EntityObject> workerBaseEntities = GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole(RescueTeamStrings.str_helipad1);
					if (workerBaseEntities.Count > 0)
					{
						EntityObject workerBaseEntity = SendCharacter.getEntityWithShortestPath(evt.myWorker, workerBaseEntities);
						evt.myWorkerBaseFeature.myWorkerBaseEntity = workerBaseEntity;
					}
				}
			});

			listenEvents<WorkerRunningToEntity>((evt) =>
			{
				if (evt.myActorRole.String.StartsWith("helicopter"))
				{
					SendCharacterTargetSpeedDelegate speedOriginalDelegate = evt.myWorker.get<SendCharacterTargetSpeedComponent>().mySpeedDelegate;
					EEMeshAnimator meshAnimatorComponent = evt.myWorker.get<EEMeshAnimator>();
					// hides the target once the helicopter has landed on it
					Job callbackForAnimation = () => { EntityUtils.showEntity (false, evt.myTarget); };

					// spin up the rotor animation
					TFloat helicopterDestroyTween = new TFloat(A.d.c("helicopterRunEngineTime") / myHelicopterRunSpeedCoeff, 0.0f, 30.0f, TweenFunctions.linear, (value) => {
						meshAnimatorComponent.getDrawable().setCurrentSequenceFPS((float)value); }, true);
					helicopterDestroyTween.addFinishListener(new TweenFinished(() => { meshAnimatorComponent.getDrawable().setCurrentSequenceFPS(30); }));

					MF.animator.addTween(helicopterDestroyTween);

					// take off and fly to the target
					EEPathFollower pathFollowerComponent = evt.myWorker.get<EEPathFollower>();
					// The landing point is offset in x by the safe-area distance, and the same
					// offset is passed to helicopterLanding so the helicopter sets down beside the
					// target, which it then hides.
					helicopterSetTargetPositionAltitudeAndDistance(pathFollowerComponent, EELevelObject.myHelicopterSafeArea);
					helicopterTakeOff(evt.myWorker, speedOriginalDelegate);
					pathFollowerComponent.onFinish = () =>
					{
						helicopterLanding(evt.myWorker, speedOriginalDelegate, evt.myTarget, null, EELevelObject.myHelicopterSafeArea, callbackForAnimation);
					};
				}
			});
		}

		/// <summary>
		/// Does nothing if the carrier has no luggage on its blackboard. The luggage is placed at
		/// the target's spawn dot only when there is a target, is marked able to go home, and is
		/// removed from the carrier. It is shown and the spot-unblocked event fired on the next
		/// timer tick.
		/// </summary>
		public void dropLuggage(SendCharacterToBaseEvent evt)
		{
			EntityObject luggage = (EntityObject)EntityUtils.getObjectFromBlackboard(evt.myEntity, RescueTeamStrings.str_luggage);
			if (luggage != null)
			{
				if (evt.myTarget != null)
				{
					UnitsManager.placeEntityAtDot(luggage, SystemStrings.str_spawn_character, evt.myTarget, false);
				}
				EntityUtils.setBlackboardValue(luggage, RescueTeamStrings.str_canGoHome, "yes");
				GameObjectDescriptorManager.bindFeature(luggage, RescueTeamStrings.str_canGoHome, true);
				EntityUtils.removeBlackboardEntry(evt.myEntity, RescueTeamStrings.str_luggage);
				GameLogic.Instance.stage.getTImer().CallDelayed(0, () =>
				{
					EntityUtils.showEntity(true, luggage);
					GameLogic.Instance.eventManager.fireEvent(SpotNode.mySpotUnblocked);
				}, "ShowHelicopterLuggageJob");
			}
		}
		
		/// <summary>
		/// Raises the helicopter by myHelicopterHeight over the take-off time while lowering its
		/// shadow by the same amount, so the shadow stays on the ground. Path speed is zero during
		/// the tween and becomes speedDelegateOnFinish when it ends.
		/// </summary>
		private void helicopterTakeOff(EntityObject helicopter, SendCharacterTargetSpeedDelegate speedDelegateOnFinish)
		{
			EEMeshAnimator meshAnimatorComponent = helicopter.get<EEMeshAnimator>();
			BaseObject shadow = meshAnimatorComponent.getDrawable().getShadow();
			// A missing shadow leaves the shadow updates skipped; default(Vector3) is only a
			// placeholder in that case.
			Vector3 shadowOriginalPosition = shadow == null ? default(Vector3) : shadow.transform.localPosition;
			
			SendCharacterTargetSpeedComponent speedComponent = helicopter.get<SendCharacterTargetSpeedComponent>();
			speedComponent.mySpeedDelegate = () => { return 0.0f; };

			EETransformData transformDataComponent = helicopter.get<EETransformData>();
			float y0 = transformDataComponent.myyV2;

			TFloat tf = new TFloat(A.d.c("helicopterTakeOffTime") / myHelicopterRunSpeedCoeff, 0.0f, EELevelObject.myHelicopterHeight, TweenFunctions.linear, (value) =>
			{
				float fvalue = (float)value;
				transformDataComponent.myyV2 = y0 + fvalue;
				if (shadow != null)
				{
					shadow.transform.localPosition = new Vector3(shadowOriginalPosition.x, shadowOriginalPosition.y - fvalue, shadowOriginalPosition.z);
				}
			});
			MF.animator.addTween(tf);
			tf.addFinishListener(new TweenFinished(() => {
				speedComponent.mySpeedDelegate = speedDelegateOnFinish;
			}));

			GameLogic.Instance.soundManager.play("heli_start", false, 0, false);
		}
		
		/// <summary>
		/// Moves the helicopter from its current x/y to the target dot over the landing time, with
		/// landingDistance added to the target x. Example: x0 = 2, target x = 10, distance 1, value
		/// 0.5 gives x = 2 + 0.5 × 9 = 6.5.
		/// </summary>
		private void helicopterLanding(EntityObject helicopter, SendCharacterTargetSpeedDelegate speedDelegateOnFinish, EntityObject target, Str dotName = null, float landingDistance = 0.0f, Job complete = null)
		{
			EEMeshAnimator meshAnimatorComponent = helicopter.get<EEMeshAnimator>();
			BaseObject shadow = meshAnimatorComponent.getDrawable().getShadow();
			Vector3 shadowOriginalPosition = shadow == null ? default(Vector3) : shadow.transform.localPosition;
			Tween tween;
			
			EETransformData transformDataComponent = helicopter.get<EETransformData>();
			SendCharacterTargetSpeedComponent speedComponent = helicopter.get<SendCharacterTargetSpeedComponent>();
			speedComponent.mySpeedDelegate = () => { return 0.0f; };
			float x0 = transformDataComponent.myxV2;
			float y0 = transformDataComponent.myyV2;

			Vector3 targetPos = EntityUtils.getDotPositionAtEntity (target, dotName);
			tween = new TFloat (A.d.c("helicopterLandingTime") / myHelicopterRunSpeedCoeff, 0.0f, 1.0f, TweenFunctions.linear, (value) => {
				float fvalue = (float)value;
				transformDataComponent.myxV2 = x0 + fvalue * (targetPos.x - x0 + landingDistance);
				transformDataComponent.myyV2 = y0 + fvalue * (targetPos.y - y0);
				if (shadow != null) {
					// The shadow moves back up by the full height as the tween goes from 0 to 1,
					// undoing the take-off shift.
					shadow.transform.localPosition = new Vector3 (shadowOriginalPosition.x, shadowOriginalPosition.y + fvalue * EELevelObject.myHelicopterHeight, shadowOriginalPosition.z);
				}
			});

			MF.animator.addTween(tween);
			// When the landing ends, path speed is restored before the optional completion
			// callback runs.
			tween.addFinishListener(new TweenFinished(()=>{
				speedComponent.mySpeedDelegate = speedDelegateOnFinish; 
				if(complete != null) {
					complete();
				}
			}));
				
			// Stored under str_landingTween so the WorkerFreeEvent handler can check whether this
			// landing is still in progress.
			EntityUtils.addTweenToTweenComponent(helicopter, str_landingTween, tween, false);
			
			GameLogic.Instance.soundManager.play("heli_stop", false, 0, false);
		}

		/// <summary>
		/// Only the final path point changes: x shifts by offsetX, y rises by the helicopter height
		/// and z becomes the flight layer. Example with offset 0: (10, 4, z) becomes (10, 4 +
		/// height, 25). An empty path is left as it is.
		/// </summary>
		private void helicopterSetTargetPositionAltitudeAndDistance(EEPathFollower pathFollowerComponent, float offsetX = 0.0f)
		{
			int lastPoint = pathFollowerComponent.myPoints.Count;
			if (lastPoint > 0)
			{
				Vector3 reusableVec = pathFollowerComponent.myPoints[lastPoint - 1];
				pathFollowerComponent.myPoints[lastPoint - 1] = new Vector3(reusableVec.x + offsetX, reusableVec.y + EELevelObject.myHelicopterHeight, myHelicopterFlightLayer);
			}
		}

		/// <summary>
		/// The start window opens only if the dialog really finished; the pause listener, pending
		/// job and tutorial fog are cleared either way.
		/// </summary>
		private void onStartDialogCompleted()
		{
			if (myPauseWindowListener != null)
			{
				myPauseWindowListener.unlisten();
			}
			GameLogic.Instance.stage.getTImer().kill(myStartDialogJob);
			myStartDialogJob = null;
			TutorialManager.closeFogScreen();
			if (myStartDialog != null && myStartDialog.myIsFinished)
			{
				showLevelStartWindow();
			}
		}
		
		/// <summary>
		/// Runs each time the level start window hides: removes the fog, builds the prompt text and
		/// its background once, and shows the pulsing prompt while the level waits for the first
		/// click.
		/// </summary>
		void showStartLevelText()
		{
			Debug.Log("Called showStartLevelText(), (myStartLevelText == null) == " + (myStartLevelText == null));
			removeFog();
			if (myStartLevelText == null)
			{
				myStartLevelText = BaseObject.createObject<TextObjectTMP>(null, true);
				myStartLevelText.name = "ClickToStartText";
				MF.syncronizer.stickToParentTopAndBottom(myStartLevelText.getRectTransform(), 1.0f);
				myStartLevelText.setAlignment("Center");
				myStartLevelText.setFontStyle(Str.create("ArialBoldWhite38_OutlineDarkRed"));
				myStartLevelText.setText("%click_to_continue%", "");
				MF.globalInterface.addObject(myStartLevelText);
				myStartLevelText.transform.localPosition = new Vector3(0.0f, -3.14f, 310.0f);
				
				myStartLevelText.addDestroyHandler(new HookHandler(()=>{
					if(myStartLevelTextTween != null)
					{
						myStartLevelTextTween.destroy();
					}
				}));

				MeshAnimatorObject startLevelTextBackground = BaseObject.createObject<MeshAnimatorObject>(null, true);
				startLevelTextBackground.setMesh(Str.create("messagebg2"));
				startLevelTextBackground.name = "StartLevelTextBackground";
				myStartLevelText.addChild(startLevelTextBackground);
				startLevelTextBackground.transform.localPosition = new Vector3(0.0f, 0.0f, 0.01f);
				// The background is scaled evenly so its width matches the text width plus 0.5.
				float coeff = (myStartLevelText.getTextWidth() + 0.5f) / startLevelTextBackground.getBoundsSize().x;
				startLevelTextBackground.transform.localScale = new Vector3(coeff, coeff, 1.0f);
			}

			if (myStartLevelTextTween == null)
			{
				myStartLevelTextTween = MF.animator.createScaleTween(myStartLevelText.transform, false, 1.0f, 1.2f);
			}

			// Showing the prompt sets myStartGameplay to false, so the level is not ready to start
			// until the next unpause.
			if (EELevelObject.myWaitForFirstClick)
			{
				myStartLevelText.setActive(true);

				MF.animator.addTween(myStartLevelTextTween);

				myStartGameplay = false;
			}

			// Registered once and kept until the destroy handler. The first unpause while gameplay
			// has not started hides the prompt and fires "gameplay:started"; later pause changes
			// do nothing.
			if (myGameplayPauseEventListenerHolder == null)
			{
				myGameplayPauseEventListenerHolder = GameLogic.Instance.eventManager.registerListener<PauseChangedEvent> ((evt) => {

					if (!MF.device.isPaused() && !myStartGameplay)
					{
						myStartLevelText.setActive(false);

						MF.animator.removeTween(myStartLevelTextTween);

						myStartGameplay = true;

						GameLogic.Instance.eventManager.fireEvent(new ActionEvent("gameplay:started", null));
					}
				});
			}
		}

		/// <summary>
		/// The window, its darken-removal hook and its popup tween are created once and kept in
		/// statics. Each call re-adds showStartLevelText as the hide delegate, opens the fog and
		/// replays the popup from its start.
		/// </summary>
		private void showLevelStartWindow()
		{
			if (myLevelStartWindow == null)
			{
				myLevelStartWindow = GameLogic.Instance.windowManager.openWindow<rescueteam.ui.LevelStartWindow> (str_DataWindows_LevelStartWindow, WindowType.System, null, false);
				MF.globalInterface.addObject (myLevelStartWindow);
				myLevelStartWindow.hideNow();
				myLevelStartWindow.addOnBeforeHideDelegate(() => {
					removeDarkenAllObjects.execute(null, Time.deltaTime);
                });

				myLevelStartWindowTween = MF.animator.createPopupTween(myLevelStartWindow);
			}

			myLevelStartWindow.addOnHideDelegate(showStartLevelText);
			myLevelStartWindow.initialize();
			addFog();
			myLevelStartWindow.showNow();
			GameLogic.Instance.soundManager.play("start_playing", false, 8, false);

			LogicHelper.removeDarkenFromWindow(myLevelStartWindow);

			myLevelStartWindowTween.reset();
			MF.animator.addTween(myLevelStartWindowTween);
		}

		//------------------------------- Special selection -------------------------------

		public void addSpecialSelector(EntityObject targetEntity)
		{
			MF.animator.removeTween(mySpecialSelectorTween);
			if (mySpecialSelector == null)
			{
				mySpecialSelector = (MeshAnimator)AnimatorRegistry.createFromResource(str_effectsphere1rotate, true, false, false);
				mySpecialSelector.setSequence(SystemStrings.str_idle0, SequenceSwitchType.Normal);
				mySpecialSelector.transform.localScale = new Vector3(1.1f, 0.55f, 1.0f);

				mySpecialSelector.addDestroyHandler(new HookHandler(()=>{
					if(mySpecialSelectorTween != null)
					{
						mySpecialSelectorTween.destroy();
					}
				}));
			}

			EEHighlightRenderer highLightRenderComponent = mySpecialSelector.getEntity().get<EEHighlightRenderer>();
			highLightRenderComponent.ResetStencil();

			GridgroundLayer.addChild(mySpecialSelector);

			EETransformData entityTransformData = targetEntity.get<EETransformData>();
			mySpecialSelector.transform.localPosition = new Vector3(entityTransformData.myxV2, entityTransformData.myyV2, entityTransformData.myzV2 + 0.1f);
			mySpecialSelector.rendererHolder.setAlpha(1);
			mySpecialSelector.rendererHolder.updateShader();
			mySpecialSelector.setActive(true);

			EETintColor reusableTC =  mySpecialSelector.getEntity().get<EETintColor>();
			reusableTC.myIsEnabled = true;
			highLightRenderComponent.SetEntStencil(true);
		}

		/// <summary>
		/// Moves the selector under the global interface and hides it, turning off tint and
		/// stencil; it is kept for reuse rather than destroyed.
		/// </summary>
		public void removeSpecialSelector()
		{
			MF.animator.removeTween(mySpecialSelectorTween);
			if (mySpecialSelector != null)
			{
				MF.globalInterface.addObject(mySpecialSelector);

				EETintColor reusableTC =  mySpecialSelector.getEntity().get<EETintColor>();
				reusableTC.myIsEnabled = false;
				mySpecialSelector.getEntity().get<EEHighlightRenderer>().SetEntStencil(false);

				mySpecialSelector.setActive(false);
			}
		}
		
		//------------------------------- Tutorial tuning -------------------------------
		
		private void afterTutorialCommandExecuteHolder(Manuscript manuscript, IManuscriptExpression manuscriptExpression)
		{
			if (!MF.storager.read<bool>("CURRENT_HINT_CHECKBOX_STATE", true))
			{
				manuscript.setType(str_tutorial_);
				ManuscriptEngine.enableScriptsForType(SystemStrings.str_tutorial, false);
				int libraryEndTutorialCommandFirstIndex = manuscript.getLibraryEndTutorialCommandFirstIndex();
				if (libraryEndTutorialCommandFirstIndex >= 0 && manuscript.getCurrentCommand() < libraryEndTutorialCommandFirstIndex)
				{
					manuscript.setCurrentCommand(libraryEndTutorialCommandFirstIndex - 1);
				}
				else
				{
					manuscript.endOfScript();
				}
				// On completion the script gets its tutorial type back and the tutorial-active
				// flag is cleared.
				manuscript.addCompletedListener(() =>
				{
					manuscript.setType(SystemStrings.str_tutorial);
					GameLogic.Instance.variablesManager.getVariable(SystemStrings.str_IsTutorialActive).setValue(0);
				});
			}
		}
		
		//------------------------------- Boosters -------------------------------
		
		private void onStartBooster(Str boosterName)
		{
			switch (boosterName.String)
			{
				case "booster.worker.add":
					UnitWorkQueue.registerWorkersAmount(SystemStrings.str_worker, A.d.C("booster_worker_add"));
					GameLogic.Instance.eventManager.fireEvent(new WorkersAmountAtBaseChangedEvent(SystemStrings.str_worker,
						UnitWorkQueue.getWorkersAtBaseCount(SystemStrings.str_worker)));
					break;
				case "booster.worker.speed":
					EELevelObject.myWorkerRunSpeedCoeff = A.d.c("booster_worker_runspeed");
					break;
				case "booster.vehicle":
					myBulldozerRunSpeedCoeff = A.d.c("booster_vehicle_runspeed");
					myCraneRunSpeedCoeff = A.d.c("booster_vehicle_runspeed");
					myLiftCabineRunSpeedCoeff = A.d.c("booster_vehicle_runspeed");
					myPlaneRunSpeedCoeff = A.d.c("booster_vehicle_runspeed");
					myTrainRunSpeedCoeff = A.d.c("booster_vehicle_runspeed");
					break;
				case "booster.helicopter":
					myHelicopterRunSpeedCoeff = A.d.C("booster_helicopter_runspeed");
					break;
				case "booster.boat":
					myBoatRunSpeedCoeff = A.d.c("booster_boat_runspeed");
					break;
				case "booster.production.speed.bone":
					applyProductionSpeedBooster(A.d.c("booster_productionspeed"), RescueTeamStrings.str_boneProduction);
					break;
				case "booster.production.speed.fuel":
					applyProductionSpeedBooster(A.d.c("booster_productionspeed"), RescueTeamStrings.str_fuelProduction);
					break;
				case "booster.production.speed.money":
					applyProductionSpeedBooster(A.d.c("booster_productionspeed"), RescueTeamStrings.str_moneyProduction);
					break;
				case "booster.production.speed.wood":
					applyProductionSpeedBooster(A.d.c("booster_productionspeed"), RescueTeamStrings.str_woodProduction);
					break;
				case "booster.production.speed.food":
					applyProductionSpeedBooster(A.d.c("booster_productionspeed"), RescueTeamStrings.str_foodProduction);
					break;
				// The gather booster collects all current gather items once, then keeps collecting
				// each newly labelled item on the next tick until the booster finishes; a second
				// start while active does nothing.
				case "booster.gather":
					if (myAddLabelActionEventListenerHolder == null)
					{
						gatherItems();
						myAddLabelActionEventListenerHolder = GameLogic.Instance.eventManager.registerListener<AddLabelActionEvent>((evn) =>
						{
							if (evn.label == RescueTeamStrings.str_gatherItem)
							{
								GameLogic.Instance.stage.getTImer().CallDelayed(0, () => { gatherItem(evn.entity); }, "GatherItemJob");
							}
						});
					}
					break;
			}

			int boosterIndex = getBoosterButtonIndex(boosterName);
			if(boosterIndex > 0)
			{
				if(myBoosterEndJobs[boosterIndex] != null)
				{
					GameLogic.Instance.gameTimer.kill(myBoosterEndJobs[boosterIndex]);
					myBoosterEndJobs[boosterIndex] = null;
				}

				int timeInMilliseconds = getBoosterTimeInMilliseconds(boosterName);
				if (timeInMilliseconds > 0)
				{
					myBoosterEndJobs[boosterIndex] = GameLogic.Instance.gameTimer.CallDelayed(timeInMilliseconds, () => {
						if (myBoosterEndJobs[boosterIndex] != null)
						{
							GameLogic.Instance.gameTimer.kill(myBoosterEndJobs[boosterIndex]);
							myBoosterEndJobs[boosterIndex] = null;
						}
						GameLogic.Instance.eventManager.fireEvent(new BoosterEvent(boosterName, false, true));
					}, "WaitForBoosterEndJob");
				}
			}
		}
		
		/// <summary>
		/// Puts back what onStartBooster changed: coefficients go to 1, production speed to 1, and
		/// the gather listener is removed. Boosters not listed here have no effect on finish.
		/// </summary>
		private void onFinishBooster(Str boosterName)
		{
			switch (boosterName.String)
			{
				case "booster.worker.add":
					UnitWorkQueue.unRegisterWorkersAmount(SystemStrings.str_worker, 1);
					GameLogic.Instance.eventManager.fireEvent(new WorkersAmountAtBaseChangedEvent(SystemStrings.str_worker,
						UnitWorkQueue.getWorkersAtBaseCount(SystemStrings.str_worker)));
					break;
				case "booster.worker.speed":
					EELevelObject.myWorkerRunSpeedCoeff = 1.0f;
					break;
				case "booster.vehicle":
					myBulldozerRunSpeedCoeff = 1.0f;
					myCraneRunSpeedCoeff = 1.0f;
					myLiftCabineRunSpeedCoeff = 1.0f;
					myPlaneRunSpeedCoeff = 1.0f;
					myTrainRunSpeedCoeff = 1.0f;
					break;
				case "booster.helicopter":
					myHelicopterRunSpeedCoeff = 1.0f;
					break;
				case "booster.boat":
					myBoatRunSpeedCoeff = 1.0f;
					break;
				case "booster.production.speed.bone":
					applyProductionSpeedBooster(1.0f, RescueTeamStrings.str_boneProduction);
					break;
				case "booster.production.speed.fuel":
					applyProductionSpeedBooster(1.0f, RescueTeamStrings.str_fuelProduction);
					break;
				case "booster.production.speed.money":
					applyProductionSpeedBooster(1.0f, RescueTeamStrings.str_moneyProduction);
					break;
				case "booster.production.speed.wood":
					applyProductionSpeedBooster(1.0f, RescueTeamStrings.str_woodProduction);
					break;
				case "booster.production.speed.food":
					applyProductionSpeedBooster(1.0f, RescueTeamStrings.str_foodProduction);
					break;
				case "booster.gather":
					if (myAddLabelActionEventListenerHolder != null)
					{
						myAddLabelActionEventListenerHolder.unlisten();
						myAddLabelActionEventListenerHolder = null;
					}
					break;
			}
		}

		/// <summary>
		/// Spawns the resource pickup effect at the entity's effect dot, copying the entity's
		/// transform and placing it 0.001 lower in z, then binds it and announces it with
		/// SpawnEntityEvent.
		/// </summary>
		private void createFlashOverResource(EntityObject entity)
		{
			EntityObject reusableEntity = GameLogic.Instance.gameObjectDescriptorManager.createAndBindEntity(str_effectResPickupName, false);

			MeshAnimator reusableMeshAnimator = reusableEntity.get<EEMeshAnimator>().getDrawable();
			reusableMeshAnimator.rendererHolder.setHSBA(new Vector4(0, 0, 0, 0));
			reusableMeshAnimator.rendererHolder.updateShader();

			EETransformData reusableTransformData = reusableEntity.get<EETransformData>();
			EETransformData entityTransformData = entity.get<EETransformData>();
			reusableTransformData.set(entityTransformData.get());
			
			UnitsManager.placeEntityAtDot(reusableEntity, str_effectDotName, entity, false, 0f, 0f, -0.001f);

			reusableTransformData.set (0.5f, 0.5f);
			GameLogic.Instance.gameObjectDescriptorManager.bindEntity(reusableEntity, null, true);
			GameLogic.Instance.eventManager.fireEvent(new SpawnEntityEvent(reusableEntity));
		}
		
		/// <summary>
		/// Goes from the last helper to the first, so if gathering takes entries out of the
		/// returned list, the ones not yet visited are not skipped.
		/// </summary>
		private void gatherItems()
		{
			List<EntityObject> entities = HelperComponent.getHelpers(RescueTeamStrings.str_gatherItem);
			for (int i = entities.Count - 1; i >= 0; i--)
			{
				gatherItem(entities[i]);
			}
		}
		
		/// <summary>
		/// Collects one item as if a worker had finished it: cancels its queued work, runs its
		/// work-completed actions, then its returned-to-base actions with a pickup flash. Entities
		/// without a feature component are ignored.
		/// </summary>
		private void gatherItem(EntityObject entity)
		{
			FeatureBasedComponent featureBasedComponent = entity.get<FeatureBasedComponent>();
			if (featureBasedComponent != null)
			{
				FeatureBase queueForWorkFeature = featureBasedComponent.myFeatures.getFeature(SystemStrings.str_queueForWork);
				if (queueForWorkFeature != null &&  queueForWorkFeature.getActionByType(SystemStrings.str_queueForWork) is QueueForWorkAction)
				{
					UnitWorkQueue.tryCancelWorkOnItem(entity);
				}

				queueForWorkFeature = featureBasedComponent.myFeatures.getFeature(SystemStrings.str_workCompleted);
				if (queueForWorkFeature != null)
				{
					queueForWorkFeature.doActions(entity);
				}

				queueForWorkFeature = featureBasedComponent.myFeatures.getFeature(SystemStrings.str_returnedToBase);
				if (queueForWorkFeature != null)
				{
					createFlashOverResource(entity);

					queueForWorkFeature.doActions(entity);
					ActionBase action = queueForWorkFeature.getActionByType(SystemStrings.str_changeVariables);
					if (action != null)
					{
						// The variables changed by the returned-to-base action are reported with
						// the position of the first worker base, and only when there are variables
						// and at least one base.
						List<CalcVarBase> resultList = ((ChangeVariablesAction)action).myVariables;
						if (resultList.Count > 0)
						{
							List<WorkerBaseFeature> workerBases = UnitWorkQueue.getWorkerBases(SystemStrings.str_worker);
							if (workerBases != null && workerBases.Count > 0)
							{
								Vector3 position = workerBases[0].myWorkerBaseEntity.get<EETransformData>().transform.transform.position;
								GameLogic.Instance.eventManager.fireEvent(new ResourcesAddedEvent(resultList, position));
							}
						}
					}
				}
			}
		}

		public List<BoosterTimePair> getBoosterNamesAndTimes()
		{
			return myBoosterNamesAndTimes;
		}

		/// <summary>
		/// Returns the booster's 1-based position in the sorted list, or 0 when it is absent, so
		/// callers treat any value above 0 as a valid booster button.
		/// </summary>
		public int getBoosterButtonIndex(Str boosterName)
		{
			for (int i = 0; i < myBoosterNamesAndTimes.Count; i++)
			{
				if (myBoosterNamesAndTimes[i].boosterName == boosterName)
				{
					return i + 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Only "booster.gather" has a duration, read by the key "boosterGatherTime"; every other
		/// booster returns 0 and gets no end job.
		/// </summary>
		public int getBoosterTimeInMilliseconds(Str boosterName)
		{
			switch (boosterName.String)
			{
				case "booster.gather":
					return A.d.C("boosterGatherTime");
			}
			return 0;
		}

		/// <summary>
		/// Visits every entity on every grid layer and switches buildings to their "work2" upgraded
		/// state. Forge-type buildings swap their mesh for a new "forge" animator, and owner or
		/// item spawners run their create action once more. Returns true if any entity changed.
		/// </summary>
		public override bool upgradeAllBuildings()
		{
			bool result = false;
			for (int i = 0; i < MF.graphGrid.getNumLayers(); i++)
			{
				CArray<EntityObject> entities = getEntities(i);
				for (int j = 0; j < entities.size(); j++)
				{
					EntityObject entity = entities.at(j);
					MeshAnimator meshAnimator = entity.get<EEMeshAnimator>().getDrawable();
					ni.game.logic.GameObjectDescriptor gameObjectDescriptor = GameLogic.Instance.gameObjectDescriptorManager.getGameObjectDescriptor(entity);
					if (gameObjectDescriptor != null)
					{
						ActorWorkFeature featureToChange = (ActorWorkFeature)gameObjectDescriptor.getFeature(SystemStrings.str_actorWork);
						if (featureToChange != null && featureToChange.getActionBeforeWorkTargetByType(SystemStrings.str_changeMeshAnimator) != null)
						{
							meshAnimator.setSequence(Str.create("work2"), SequenceSwitchType.Normal);
							result = true;
						}
						FeaturesMenuFeature featuresMenu = (FeaturesMenuFeature)gameObjectDescriptor.getFeature(SystemStrings.str_featuresMenu);
						if (featuresMenu != null)
						{
							CArray<FeatureBase> features = featuresMenu.getFeaturesInMenu();
							featureToChange = null;
							for (int k = 0; k < features.size(); k++)
							{
								if (features.at(k).GetType() == typeof(ActorWorkFeature))
								{
									featureToChange = (ActorWorkFeature)features.at(k);
									break;
								}
							}
							if (featureToChange != null)
							{
								if (featureToChange.getActionBeforeWorkTargetByType(SystemStrings.str_changeMeshAnimator) != null)
								{
									meshAnimator.setSequence(Str.create("work2"), SequenceSwitchType.Normal);
									result = true;
								}
								if (featureToChange.getActionBeforeWorkTargetByType(SystemStrings.str_createObject) != null)
								{
									Vector3 position = meshAnimator.transform.position;
									meshAnimator.setActive(false);
									// The old animator is hidden, and the new one takes its world
									// position and becomes the entity's water-renderer drawable.
									meshAnimator = (MeshAnimator)AnimatorRegistry.createFromResource(Str.create("forge"), true, false, false);
									meshAnimator.setSequence(Str.create("work2"), SequenceSwitchType.Normal);
									meshAnimator.transform.position = position;
									result = true;

									entity.get<EEWaterRenderer>().drawable = meshAnimator.rendererHolder;
								}
							}
						}
						FeatureBase ownerSpawn = gameObjectDescriptor.getFeature(SystemStrings.str_ownerspawn);
						if (ownerSpawn != null)
						{
							CreateObjectAction createObjectAction = ownerSpawn.getActionByType(SystemStrings.str_createObject) as CreateObjectAction;
							if (createObjectAction != null && createObjectAction.getDot() == SystemStrings.str_spawn_character)
							{
								createObjectAction.process(ownerSpawn, entity, () => { });
								result = true;
							}
						}
						ownerSpawn = gameObjectDescriptor.getFeature(SystemStrings.str_itemProduction);
						if (ownerSpawn != null)
						{
							CreateObjectAction createObjectAction = ownerSpawn.getActionByType(SystemStrings.str_createObject) as CreateObjectAction;
							if (createObjectAction != null && createObjectAction.getDot() == SystemStrings.str_spawn_item)
							{
								createObjectAction.process(ownerSpawn, entity, () => { });
								result = true;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// After the FORGE item is bought, the fire time strings are scaled by
		/// TIME_PERCENT__FIRE_UPGRADE1 and truncated to int, e.g. a product of 67.5 gives "67".
		/// Empty values and all other keys pass through unchanged.
		/// </summary>
		public override Str getLevelString(Str levelString)
		{
			if (RescueTeamLogicHelper.isShopItemPurchased((int)ShopItems.FORGE) && fireNames.Contains(levelString))
			{
				Str reusableStr = base.getLevelString (levelString);
				if(!Str.isNullOrEmpty(reusableStr))
				{
					return Str.create(((int)(NIMathUtils.ParseToInt(reusableStr.String) * TIME_PERCENT__FIRE_UPGRADE1)).ToString());
				}
			}
			return base.getLevelString(levelString);
		}
	}
}
