/*
 * Boots the game. At start it registers feature and action factories, a click-condition hook,
 * frame pacing and the AI, then queues loading jobs for cursors, three difficulty resource sets,
 * game logic, GUI and finally started(). initGameLogic builds the shared UI objects: level UI,
 * fireworks rocket, hidden notification popups, screen borders and the pause window. It also
 * registers listeners that route trigger, resource and action events and attach speed functions to
 * characters by role. A "levelCompleted" trigger leads to completeLevel, which scores stars,
 * updates the profile and later shows the win popup, while navigation goes through onActionEvent
 * keyed by action strings such as "GOTO_MAP" or "PLAY_LEVEL_n".
 */
using System;
using rescueteam.ai;
using rescueteam.logic;
using rescueteam.logic.actions;
using rescueteam.logic.features;
using rescueteam.manuscript;
using rescueteam.ui;
using rescueteam.ui.extra;
using ni.animation;
using ni.animation.mesh;
using ni.camera;
using ni.events;
using ni.game.achievements;
using ni.game.based;
using ni.game.briefings;
using ni.game.gameresources.events;
using ni.game.logic;
using ni.game.logic.actions;
using ni.game.logic.craft;
using ni.game.logic.features;
using ni.game.logic.workqueue;
using ni.game.tutorial;
using ni.manuscript;
using ni.ui;
using ni.utils;
using ni.utils.calc;
using ni.utils.debug;
using ni.utils.material;
using ni.utils.math;
using ni.utils.mesh;
using ni.utils.str;
using UnityEngine;


namespace rescueteam
{
    /// <summary>
    /// Game-specific boot manager that fills the hook points of BaseBootManager. It keeps the popup
    /// windows in fields so the pause gate can check whether any of them is showing.
    /// </summary>
    public class RescueTeamBootManager:BaseBootManager
    {
        /// <summary>
        /// Does nothing with the model passed in; setup happens in the start and init methods.
        /// </summary>
        protected override void onProcessDataModel(DataModel model)
        {
        }

        /// <summary>
        /// Returns true only when the pause window was shown. The enabled state of the tutorial
        /// scripts is saved in OptionsWindow.lastTutorialScriptsState before they are turned off,
        /// so the saved flag holds the state from before the pause and not the forced false.
        /// </summary>
        public override bool openPauseMenu()
        {
            if (isCanOpenPauseMenu())
            {
                OptionsWindow.lastTutorialScriptsState = ManuscriptEngine.isEnabledScriptsForType(SystemStrings.str_tutorial);
                if(OptionsWindow.lastTutorialScriptsState)
                {
                    ManuscriptEngine.enableScriptsForType(SystemStrings.str_tutorial, false);
                }
                
                myPauseWindow.showNow();            
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gate shared by openPauseMenu and the PAUSE_GAME action. It returns true only if the
        /// pause window exists, the demo has not finished and no tutorial runs. The level start
        /// window, comics, dialogs and the four notification windows (achieve tooltip, craft,
        /// collectible, certificate) must each be null or inactive. A null popup counts as
        /// inactive, so before initGameLogic the only thing that blocks the menu is the missing
        /// pause window.
        /// </summary>
        private bool isCanOpenPauseMenu()
        {
            if (myPauseWindow != null &&
                !EEApplication.DEMO_IS_ON_FINISHED &&
                !TutorialManager.isTutorialActive())
            {
                if (RescueTeamLevel.myLevelStartWindow == null ||
                    !RescueTeamLevel.myLevelStartWindow.isActive())
                {
                    if (!Comics.isActive && !Dialog.isActive)
                    {
                        if (myAchieveFoundTooltip == null || !myAchieveFoundTooltip.isActive())
                        {
                            if (myCraftCompleteWindow == null || !myCraftCompleteWindow.isActive())
                            {
                                if (myCollectibleFoundWindow == null ||
                                    !myCollectibleFoundWindow.isActive())
                                {
                                    if (myCertificateFoundWindow == null ||
                                        !myCertificateFoundWindow.isActive())
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        protected override DataModel createDataModel()
        {
            return new RescueTeamGameDataModel();
        }

        /// <summary>
        /// The null check lets the toggle run before initGameLogic has created the level UI window.
        /// </summary>
        public override void toggleShowUI()
        {
            if (myLevelMainUIWindow != null)
            {
                myLevelMainUIWindow.toggleShowUI();                
            }
        }

        /// <summary>
        /// Uses the non-short-circuit &amp; on two bools, and the window is told to hide whenever
        /// GameLogic is being destroyed. For example, showUI(true) during teardown passes false.
        /// </summary>
        public override void showUI(bool isShow)
        {
            myLevelMainUIWindow.showUI(isShow & !GameLogic.Instance.isDestroying());
        }


        /// <summary>
        /// Early start phase: registers factories and the click hook, sets frame pacing and
        /// initialises the AI. The strings used here are the keys under which these features and
        /// actions are looked up, so renaming one changes its lookup key.
        /// </summary>
        protected override void onStartBeginProcess()
        {            
            // Feature factories take a lambda that builds a new instance on each call. The actions
            // below are each registered as one shared object.
            FeatureFabric.registerFeatureFabric(ni.game.logic.SystemStrings.str_workCompleted,
                () => new WorkCompletedFeature());

            FeatureFabric.registerFeatureFabric(RescueTeamStrings.str_gooddogWorkerBaseFeature,
                () => new GooddogWorkerBaseFeature());

            // Consulted when a feature is clicked. It receives the result of the normal condition
            // check and returns the final verdict. The booster upgrade production feature passes
            // straight through. For any other feature, a failed check shows the blocked path from
            // the entity to a worker base and fires CantDoActionsEvent, provided at least one
            // rescue base exists. Separately, entities with click actions disabled are refused
            // even when all conditions passed.
            FeatureBase.myClickConditionHook = (entity, feature, allConditionsCheckState) =>            
            {
                if(feature.getName() != RescueTeamStrings.str_boosterUpgradeProduction)
                {                    
                    if(!allConditionsCheckState)
                    {
                        var dwellings = GameLogic.Instance.gameObjectDescriptorManager.getEntitiesWithRole
                            (RescueTeamStrings.str_rescuebase);
                        // With no rescue base there is nothing to path to, so a failed click gives
                        // no path feedback and no event.
                        if (dwellings != null && dwellings.Count > 0)
                        {
                            WorkerBaseFeature baseFeature;
                            // findPathTo fills baseFeature through its out parameter. That base is
                            // then passed to showImpassablePath together with the path found for a
                            // worker.
                            WorkerBaseFeature.showImpassablePath(WorkerBaseFeature.findPathTo(entity, out baseFeature,
                                    ni.game.logic.SystemStrings.str_worker),
                                baseFeature);
                            GameLogic.Instance.eventManager.fireEvent(
                                new CantDoActionsEvent());
                        }
                    }
                    
                    // Checked after the feedback branch, so a failed click on a disabled entity
                    // still shows path feedback before returning false.
                    if (EntityUtils.isClickActionsDisabled(entity))
                    {
                        return false;
                    }
                }

                return allConditionsCheckState;
            };

            // Each action name maps to one action object that is shared by every use of that name.
            ActionFabric.registerAction(ni.utils.str.Str.create("setSelectorByName"), new SetSelectorByObjName());
            ActionFabric.registerAction(Str.create("fireResourceAddedEvent"), new FireResourceAddedEvent());
            ActionFabric.registerAction(Str.create("createBaseOfWorker"), new CreateBaseOfWorker());
            ActionFabric.registerAction(Str.create("insertBrain"), new InsertBrain());
            ActionFabric.registerAction(Str.create("runAround"), new RunAroundAction());
            ActionFabric.registerAction(Str.create("delayProgressbar"), new DelayProgressbarAction());
            ActionFabric.registerAction(Str.create("harvestEffect"), new HarvestEffectAction());
            ActionFabric.registerAction(Str.create("createIconsCarousel"), new CreateIconsCarouselAction());
            ActionFabric.registerAction(Str.create("createMovingCloud"), new CreateMovingCloudAction());
            ActionFabric.registerAction(Str.create("repeater"), new RepeaterAction());
            ActionFabric.registerAction(Str.create("checkCraft"), new CheckCraftAction());
            ActionFabric.registerAction(Str.create("addActorToBase"), new AddActorToBase());
            ActionFabric.registerAction(Str.create("processActionsForObject"), new ProcessActionsForObjectAction());
            ActionFabric.registerAction(Str.create("saveDotPositions"), new SaveDotPositionsToBlackBoardAction());
            ActionFabric.registerAction(Str.create("changePart"), new ChangePartAction());
            ActionFabric.registerAction(Str.create("gooddogSwimWorkAction"), new GooddogSwimWorkAction());
            ActionFabric.registerAction(Str.create("addThermometer"), new AddThermometerAction());
            ActionFabric.registerAction(Str.create("circlesEffect"), new CirclesEffectAction());
            ActionFabric.registerAction(Str.create("openFailedMenu"), new OpenFailedMenuAction());
            ActionFabric.registerAction(Str.create("sendWorker"), new SendWorkerAction());
            ActionFabric.registerAction(Str.create("throwObject"), new ThrowObject());
            ActionFabric.registerAction(Str.create("traderCounterAction"), new TraderCounterAction());
            ActionFabric.registerAction(Str.create("startSnowAction"), new StartSnowAction());            

            // VSYNC_COUNT goes straight into vSyncCount. With 0 (no vsync) the frame rate is
            // capped at FPS_CAP. With any other value targetFrameRate is set to -1, because Unity
            // ignores targetFrameRate while vsync is on and -1 restores the platform default.
            QualitySettings.vSyncCount = Utils.getIntSourceConstant("VSYNC_COUNT");
            if (Utils.getIntSourceConstant("VSYNC_COUNT") == 0)
            {
                Application.targetFrameRate = Utils.getIntSourceConstant("FPS_CAP");
            }
            else
            {
                Application.targetFrameRate = -1;
            }            

            RescueTeamAI.initAI();
        }
        
        public override Type getTutorialWindowClass()
        {
            return typeof(RescueTeamTutorialWindow);
        }

        /// <summary>
        /// The same level type is also set on the level manager at the end of onStartEndProcess.
        /// </summary>
        protected override Type getLevelType()
        {
            return typeof(RescueTeamLevel);
        }

        /// <summary>
        /// Queues the loading jobs in this order: cursor textures, the three difficulty resource
        /// sets, game logic, GUI, then started(). initGameLogic runs as a queued job, so the
        /// windows and hooks it creates do not exist yet when this method returns. The listeners
        /// registered below run only when their events fire.
        /// </summary>
        protected override void onStartEndProcess()
        {
            addLoadingJob(
                () => {    
                GameLogic.Instance.globalResourcesManager.readCursorTextures(
                    RescueTeamStrings.str_cursorsPath);
                }
            );

            addLoadingJob(
                () => {
                    // Slots 0, 1 and 2 take the newbie, expert and relax sets; relax is the one
                    // passed false as the third argument.
                    GameLogic.Instance.globalResourcesManager.initialize(0, RescueTeamStrings.str_newbie, true, true);
                    GameLogic.Instance.globalResourcesManager.initialize(1, RescueTeamStrings.str_expert, true, true);
                    GameLogic.Instance.globalResourcesManager.initialize(2, RescueTeamStrings.str_relax, false, true);
                }
            );

            addLoadingJob(
                () => {
                    initGameLogic();
                }
            );
            
            addLoadingJob(
                () => {
                    initGUI();
                }
            );
            
            addLoadingJob(
                () => {
                    started();
                }
            );
            
            // Fires for every loaded UI window, and each load starts a 0.5 unshading tween. Only
            // the standard or collector main menu runs onMainMenuLoaded and fading. In demo mode
            // with LEVEL_DEMO set to 3, the listener fires ActionEvent "PLAY_LEVEL_3", which
            // onActionEvent's default branch turns into playLevel("3"). A negative LEVEL_DEMO
            // skips this.
            GameLogic.Instance.eventManager.registerListener<UIWindowLoadedEvent>(
                evt => {
                GameLogic.Instance.levelManager.createUnshadingTween(0.5f);
                if (evt.windowPath == str_DataWindows_mainMenuStandard || evt.windowPath == str_DataWindows_mainMenuCollector)
                {
                    onMainMenuLoaded(evt.windowObject);
                    GameLogic.Instance.levelManager.fadingOn();

                    if(BaseApplication.DEMO_IS_ON && Utils.getIntSourceConstant("LEVEL_DEMO") >= 0)
                    {
                        GameLogic.Instance.eventManager.fireEvent(new ActionEvent("PLAY_LEVEL_" + Utils.getIntSourceConstant("LEVEL_DEMO").ToString(), null));
                    }
                }
            }
            );

            // On a resolution change the side borders are refitted to the new screen width.
            GameLogic.Instance.eventManager.registerListener<EEResolutionChangeEvent>(evt => onChangeScreenSize());

            //System level overrides
            GameLogic.Instance.levelManager.setLevelObjectType(typeof(RescueTeamLevel));
        }
        
        //--------------INIT SYSTEM---------------//

        public void initGUI()
        {
            // Forces quality level 0; passing true applies expensive changes such as anti-aliasing
            // immediately.
            QualitySettings.SetQualityLevel(0, true);
        }

        /// <summary>
        /// Builds the shared runtime objects and registers listeners. The window fabrics registered
        /// first cover the menu, map and other paths that onActionEvent later loads or opens by
        /// path. The popups created here are what isCanOpenPauseMenu and completeLevel rely on.
        /// </summary>
        public void initGameLogic()
        {
            //register hooks
            GameObjectDescriptorManager.bindHook = bindHandler;
            GameObjectDescriptorManager.unbindHook = unbindHandler;

            registerWindowFabrics();
            registerManuscriptFabrics();

            //register listeners
            GameLogic.Instance.eventManager.registerListener<ActionEvent>(onActionEvent);

            // The level UI starts inactive and parented to this manager; onLevelLoadedHandler
            // initialises and shows it for each level.
            myLevelMainUIWindow = BaseObject.createObject<LevelMainUIWindow>();
            myLevelMainUIWindow.setActive(false);
            myLevelMainUIWindow.transform.parent = transform;

            // The rocket and its particle system are static, so the null check creates them only
            // on the first call and later calls reuse them. The system is stopped and the rocket
            // hidden until startFireworks activates both.
            if (myRocket == null)
            {
                myRocket = BaseObject.createObject<PrefabObject>(null, true);
                myRocket.setFromResource(ni.utils.str.Str.create("Prefabs/Rocket"));
                GameLogic.Instance.stage.addChild(myRocket);
                myRocket.transform.localPosition = new Vector3(0, -5f, +510f);
                myRocket.setActive(false);
                myRocketParticleSystem = myRocket.getPrefabInstance().GetComponent<ParticleSystem>();
                myRocketParticleSystem.Stop();
            }
            
            // Each notification window is opened once, hidden at once and kept on the stage, so
            // later code only shows or hides it. The achieve tooltip is non-modal and is offset on
            // y by getSafeAreaOffset.
            myAchieveFoundTooltip = GameLogic.Instance.windowManager.openWindow<AchieveFoundWindow>(
                str_DataWindows_AchieveFound, WindowType.SystemTopNoModal);            
            myAchieveFoundTooltip.myPositionOffset = new Vector3(0.29f, BaseApplication.getSafeAreaOffset(), -1f);
            myAchieveFoundTooltip.hideNow();
            GameLogic.Instance.stage.addChild(myAchieveFoundTooltip);

            myCraftCompleteWindow = GameLogic.Instance.windowManager.openWindow<CraftCompleteWindow>(
                str_DataWindows_CraftCompleteWindow, WindowType.SystemTop);            
            myCraftCompleteWindow.hideNow();
            GameLogic.Instance.stage.addChild(myCraftCompleteWindow);

            myCollectibleFoundWindow = GameLogic.Instance.windowManager.openWindow<CollectibleFoundWindow>(
                str_DataWindows_CollectibleFoundWindow, WindowType.SystemTop);
            myCollectibleFoundWindow.hideNow();
            GameLogic.Instance.stage.addChild(myCollectibleFoundWindow);

            myCertificateFoundWindow = GameLogic.Instance.windowManager.openWindow<CertificateFoundWindow>(
                str_DataWindows_CertificateFoundWindow, WindowType.SystemTop);
            myCertificateFoundWindow.hideNow();
            GameLogic.Instance.stage.addChild(myCertificateFoundWindow);

            // Borders are created once here, and each MovieStartedEvent shows them again unless
            // the game is being destroyed.
            createOuterBorders();
            GameLogic.Instance.eventManager.registerListener<MovieStartedEvent>(
                evt => { setOuterBordersVisible(!GameLogic.Instance.isDestroying()); }
            );

            myLevelWinPopup = GameLogic.Instance.windowManager.openWindow<LevelWinPopup>(
                str_DataWindows_LevelWinPopup, WindowType.System);
            myLevelWinPopup.hideNow();
            GameLogic.Instance.stage.addChild(myLevelWinPopup);

            // The collector pause box is used only when both COLLECTOR_MODE and myIsCollectorMode
            // are set; GOTO_MENU in onActionEvent checks COLLECTOR_MODE alone.
            if (RescueTeamApplication.COLLECTOR_MODE && BaseApplication.myIsCollectorMode)
            {
                myPauseWindow =
                    GameLogic.Instance.windowManager.openWindow<RescueTeamPauseWindow>(
                        str_DataWindows_PauseGameBoxCollector, WindowType.System);
            }
            else
            {
                myPauseWindow =
                    GameLogic.Instance.windowManager.openWindow<RescueTeamPauseWindow>(
                        str_DataWindows_PauseGameBoxStandard, WindowType.System);
            }
            myPauseWindow.hideNow();
            GameLogic.Instance.stage.addChild(myPauseWindow);

            // Handles triggers from game data. "craft.open" expects a string parameter and
            // "achieveCompleted" a boxed int; a different type makes the cast throw.
            // "levelCompleted" does not finish the level at once but schedules completeLevel 500
            // ms later on the global timer, under the job name "completeLevel".
            GameLogic.Instance.eventManager.registerListener<TriggerCompletedEvent>((action) =>
            {
                switch (action.TRIGGER_ACTION)
                {
                    case "craft.open":
                        // The recipe is marked as opened by the user before CraftRecipeOpenEvent
                        // fires, so listeners already see it open.
                        GameLogic.Instance.gameObjectDescriptorManager.getCraftRecipeByName(
                            ni.utils.str.Str.create((string) action.myParameter)).setIsOpenByUser(true);
                        GameLogic.Instance.eventManager.fireEvent(
                            new CraftRecipeOpenEvent((string) action.myParameter));
                        break;
                    case "achieveCompleted":
                        AchieveManager.setAchieveCompleted((int) action.myParameter, true);
                        break;
                    case "levelCompleted":
                        GameLogic.Instance.globalTimer.CallDelayed(500, completeLevel, "completeLevel");
                        break;
                }
            });

            // Copies a set resource amount into the variable of the same name. Resources without a
            // matching variable are ignored.
            GameLogic.Instance.eventManager.registerListener<ResourceSetEvent>(evt =>
            {
                CalcVarBase cv = GameLogic.Instance.variablesManager.tryGetVariable(evt.RESOURCE_NAME);
                if (cv != null)
                {
                    cv.setValue(evt.AMOUNT);
                }
            });

            // Attaches speed functions to each entity with the character role. Each component is
            // taken from the entity's own instance or, failing that, from the registered template.
            // Dog, cat, kangaroo, panda and bear animators get a constant speed: their constant
            // times the run coefficient, computed once when this handler runs, so later
            // coefficient changes do not reach them. Other characters use the role-based overload,
            // whose lambdas read the coefficients again on every call.
            GameLogic.Instance.gameObjectDescriptorManager.registerRoleTypeHandler(ni.game.logic.SystemStrings.str_character, (character, role) =>
            {
                var unitGoalComponent = character.get<UnitGoalComponent>(UnitGoalComponent.uniqueID) ??
                                         character.get<UnitGoalComponent>(
                                             GameLogic.Instance.componentsManager
                                                 .getEntityComponentTemplateByType<UnitGoalComponent>());

                var speedComponent = character.get<SpeedComponent>(SpeedComponent.uniqueID) ??
                                     character.get<SpeedComponent>(
                                         GameLogic.Instance.componentsManager
                                             .getEntityComponentTemplateByType<SpeedComponent>()
                                     );
                
                // The case is chosen by mesh animator name, not by role. For example, a "dog"
                // animator with SPEED_DOG 2 and run coefficient 1.5 gets a fixed speed of 3.
                switch (EntityUtils.getMeshAnimatorName(character).String)
                {
                    case "dog":
                        setupSpeedAndUnitWorkComponents(speedComponent, unitGoalComponent, Utils.getFloatSourceConstant("SPEED_DOG") * EELevelObject.myCharacterRunSpeedCoeff, EELevelObject.myCharacterJobSpeedCoeff);
                    break;
                    case "cat":
                        setupSpeedAndUnitWorkComponents(speedComponent, unitGoalComponent, Utils.getFloatSourceConstant("SPEED_CAT") * EELevelObject.myCharacterRunSpeedCoeff, EELevelObject.myCharacterJobSpeedCoeff);
                    break;
                    case "kangaroo":
                        setupSpeedAndUnitWorkComponents(speedComponent, unitGoalComponent, Utils.getFloatSourceConstant("SPEED_KANGAROO") * EELevelObject.myCharacterRunSpeedCoeff, EELevelObject.myCharacterJobSpeedCoeff);
                    break;
                    case "panda":
                        setupSpeedAndUnitWorkComponents(speedComponent, unitGoalComponent, Utils.getFloatSourceConstant("SPEED_PANDA") * EELevelObject.myCharacterRunSpeedCoeff, EELevelObject.myCharacterJobSpeedCoeff);
                    break;
                    case "bear":
                        setupSpeedAndUnitWorkComponents(speedComponent, unitGoalComponent, Utils.getFloatSourceConstant("SPEED_BEAR") * EELevelObject.myCharacterRunSpeedCoeff, EELevelObject.myCharacterJobSpeedCoeff);
                    break;
                    default:
                        setupSpeedAndUnitWorkComponents(speedComponent, unitGoalComponent, role);
                    break;
                }            
            });

            // People always use SPEED_PEOPLE times the current run coefficient, plus the current
            // job coefficient. Unlike the animal cases, both are read on each call, so coefficient
            // changes apply immediately.
            GameLogic.Instance.gameObjectDescriptorManager.registerRoleTypeHandler(RescueTeamStrings.str_people, (character, role) =>
            {
                var unitGoalComponent = character.get<UnitGoalComponent>(UnitGoalComponent.uniqueID) ??
                                        character.get<UnitGoalComponent>(
                                            GameLogic.Instance.componentsManager
                                                .getEntityComponentTemplateByType<UnitGoalComponent>());
                var speedComponent = character.get<SpeedComponent>(SpeedComponent.uniqueID) ??
                                     character.get<SpeedComponent>(
                                         GameLogic.Instance.componentsManager
                                             .getEntityComponentTemplateByType<SpeedComponent>()
                                     );

                speedComponent.speedFunction = () =>
                {
                    return (Utils.getFloatSourceConstant("SPEED_PEOPLE") *
                            EELevelObject.myCharacterRunSpeedCoeff);
                };
                unitGoalComponent.myCurrentWorkTimeSlowCoefficient = () =>
                {
                    return (EELevelObject.myCharacterJobSpeedCoeff
                    );
                };
            });
            
        }

        /// <summary>
        /// Opens options with fog and the configured window tweens; the GOTO_OPTIONS action also
        /// reaches it.
        /// </summary>
        public override void openOptionsWindow()
        {
            GameLogic.Instance.windowManager.openWindowWithFog<RescueTeamOptionsWindow>(
                str_DataWindows_options, WindowType.System, BaseConfig.Instance.windowTweens);
        }
        
        /// <summary>
        /// Finishes the level. It covers the screen with a top-level fog screen, marks the level
        /// complete, and hands scoring and effects to the stage timer. After a wait it removes the
        /// fog and shows the win popup through processAfterword. Real time is sampled at the start
        /// so the time this method spends counts against that wait.
        /// </summary>
        private void completeLevel()
        {
            float realtimeAtStart = Time.realtimeSinceStartup;
            BaseObject fogScreen = GameLogic.Instance.windowManager.createFogScreen(WindowType.SystemTop);
            fogScreen.name = "fog: levelCompleted";
            
            ni.game.based.LevelObject levelObject = ni.game.based.LevelObject.getLevelObject();            
            Guard.NullLocalVariable(levelObject, "levelObject");
            levelObject.setCompleted(true);

            // Time counts only for numbered levels (levelNum >= 0) whose game timer is paused; in
            // every other case it stays 0 for the star calculation.
            int levelTime = 0;
            int levelNum = levelObject.getLevelNum();
            if (levelNum >= 0 && GameLogic.Instance.gameTimer.isPaused())
            {
                levelTime = (int)GameLogic.Instance.gameTimer.getGameTimerCounter();
            }
            
            // Announces completion as an action. onActionEvent has no case for "levelCompleted"
            // and, since it lacks the PLAY_LEVEL_ prefix, ignores it.
            GameLogic.Instance.eventManager.fireEvent(new ActionEvent("levelCompleted", null));
            // Scoring and effects are handed to the stage timer with zero delay instead of running
            // inline; levelNum, levelTime and levelObject are captured by the lambda.
            GameLogic.Instance.stage.getTImer().CallDelayed(0, () =>
            {
                if (levelNum >= 0)
                {
                    // Fireworks loop until the delayed job below stops them. The joy sound name
                    // ends with the star count, such as "level_finish_joy_3", and two salvos of
                    // salute sounds start at 0 and 3000 ms.
                    startFireworks(true);
                    GameLogic.Instance.soundManager.playSound(
                        "level_finish_joy_" + RescueTeamLogicHelper.getLevelStarsAmount(levelTime,levelObject).ToString());
                    playFireworksSound(0);
                    playFireworksSound(3000);
                    
                    GameLogic.Instance.variablesManager.setVariableValue(SystemStrings.str_lastLevelTime,
                        levelTime);
                    
                    // Stars are computed from the same levelTime and levelObject as the sound
                    // name, so both give the same count.
                    int starsAmount = RescueTeamLogicHelper.getLevelStarsAmount(levelTime, levelObject);
                    GameLogic.Instance.variablesManager.setVariableValue(SystemStrings.str_lastLevelStars,
                        starsAmount);
                    
                    // Profile keys carry the user name as prefix, such as "<user>_STARS_LEVEL_5"
                    // for level 5.
                    var userName = GameLogic.Instance.userProfilesManager.getCurrentUserName().String;
                    
                    var starsInLevel = GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(userName + "_STARS_LEVEL_" + levelNum.ToString());

                    // Only an improvement is rewarded, by adding the difference to the shop
                    // points. For example, stored 1 star and now 3: the level key becomes 3, shop
                    // points grow by 2 and lastShopPoints is set to 2. Equal or fewer stars leave
                    // the level key, shop points and lastShopPoints untouched.
                    if(starsAmount > starsInLevel)
                    {
                        GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(userName + "_STARS_LEVEL_" + levelNum.ToString(), starsAmount);
                        var shopPoints = GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(userName + "_SHOP_POINTS");
                        shopPoints += starsAmount - starsInLevel;
                        GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(userName + "_SHOP_POINTS", shopPoints);
                        GameLogic.Instance.variablesManager.setVariableValue(RescueTeamStrings.str_lastShopPoints,
                            starsAmount - starsInLevel);
                        GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(userName + "_STARS_LEVEL_" + levelNum.ToString(), starsAmount);
                    }                    
                    
                    // Written for every completed numbered level, whether or not stars improved.
                    LogicHelper.writeLevelInfoToProfile(userName, levelNum, levelTime);

                    // Each criminal tag whose variable is above 0 is marked as found in the
                    // profile; tags already marked are never cleared here.
                    for (int i = 0; i < RescueTeamStrings.str_criminalTagsCount; i++)
                    {
                        if (RescueTeamLogicHelper.getCriminalTagVariableValue(i) > 0)
                        {
                            GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(userName + "_CRIMINAL_TAG_FOUND_" + i.ToString(), true);
                        }
                    }
                }
            }, "levelCompleted");
            showUI(true);

            // The wait is in ms, minus the real time already spent in this method. With
            // levelCompletedWaitUserInteract 3000 and 120 ms spent, the delay is 2880. If 3500 ms
            // were spent, the negative result is clamped to 0.
            int completeDelay = Utils.getIntSourceConstant("levelCompletedWaitUserInteract");
            int freezedTime = (int)((Time.realtimeSinceStartup - realtimeAtStart) * 1000);
            
            int delay = completeDelay - freezedTime;
            if(delay < 0)
            {
                delay = 0;
            }
            // After the wait: resume the game timer, destroy the fog if it still exists, and stop
            // the fireworks before the afterword runs.
            Job jobLevelCompleted = GameLogic.Instance.globalTimer
                .CallDelayed(delay,
                    () => {
                        GameLogic.Instance.gameTimer.resume();
                        if (fogScreen != null)
                        {
                            fogScreen.destroy();
                        }                        
                        
                        stopAndHideFireworks();

                        // processAfterword gets the level's window name and a callback. Only that
                        // callback stops achievement listening, shows the win popup, stops ambient
                        // sound and music and plays the win sound.
                        processAfterword(levelObject.getWindowName(), (() =>
                            {
                                AchieveManager.stopListen();
                                myLevelWinPopup.initialize();
                                myLevelWinPopup.show();
                                GameLogic.Instance.soundManager.stopAmbient(); 
                                GameLogic.Instance.soundManager.stopMusic();
                                GameLogic.Instance.soundManager.playSound("win_window");
                            }
                            ));
                        
                    }, "LevelCompletedJob"
                );

            // If the level is destroyed before the job fires, the job is killed so its fog,
            // fireworks and popup steps do not run for a level that is gone.
            levelObject.addDestroyHandler(() =>
            {
                GameLogic.Instance.globalTimer.kill(jobLevelCompleted);
            }, null);
        }

        /// <summary>
        /// Work-time coefficient per role, where the first matching test wins. Worker uses the
        /// worker coefficient. The five rescuer roles and any unlisted role use the character
        /// coefficient. Each vehicle multiplies the character coefficient by its own level
        /// coefficient, so character 1.2 with boat 0.5 gives 0.6.
        /// </summary>
        private static float getJobSpeedByRole (Str role)
        {
            if (role == ni.game.logic.SystemStrings.str_worker)
            {
                return EELevelObject.myWorkerJobSpeedCoeff;
            }

            if (role == RescueTeamStrings.str_agent || role == RescueTeamStrings.str_fireman ||
                role == RescueTeamStrings.str_medic || role == RescueTeamStrings.str_policeman ||
                role == RescueTeamStrings.str_gooddog)
            {
                return EELevelObject.myCharacterJobSpeedCoeff;
            }                

            if (role == RescueTeamStrings.str_boat)
            {

                return (EELevelObject.myCharacterJobSpeedCoeff * RescueTeamLevel.myBoatJobSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_helicopter)
            {
                return (EELevelObject.myCharacterJobSpeedCoeff * RescueTeamLevel.myHelicopterJobSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_bulldozer)
            {
                return (EELevelObject.myCharacterJobSpeedCoeff * RescueTeamLevel.myBulldozerJobSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_cranemachine)
            {
                return (EELevelObject.myCharacterJobSpeedCoeff * RescueTeamLevel.myCraneJobSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_liftcabine)
            {
                return (EELevelObject.myCharacterJobSpeedCoeff * RescueTeamLevel.myLiftCabineJobSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_plane)
            {
                return (EELevelObject.myCharacterJobSpeedCoeff * RescueTeamLevel.myPlaneJobSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_train)
            {
                return (EELevelObject.myCharacterJobSpeedCoeff * RescueTeamLevel.myTrainJobSpeedCoeff);
            }
            
            return EELevelObject.myCharacterJobSpeedCoeff;
        }
        
        /// <summary>
        /// Run speed per role, where the first matching test wins. Worker and rescuers scale their
        /// speed constant by a run coefficient, and vehicles also by their own level coefficient.
        /// The dog and cat role families, kangaroo, panda and bear return the bare constant with no
        /// run coefficient.
        /// </summary>
        private static float getRunSpeedByRole (Str role)
        {            
            if (role == ni.game.logic.SystemStrings.str_worker)
            {                
                return (Utils.getFloatSourceConstant("SPEED_WORKER") * EELevelObject.myWorkerRunSpeedCoeff);
            }            
            
            if (role == RescueTeamStrings.str_agent)
            {
                return (Utils.getFloatSourceConstant("SPEED_AGENT") * EELevelObject.myCharacterRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_fireman)
            {
                return (Utils.getFloatSourceConstant("SPEED_FIREMAN") * EELevelObject.myCharacterRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_medic)
            {
                return (Utils.getFloatSourceConstant("SPEED_MEDIC") * EELevelObject.myCharacterRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_policeman)
            {
                return (Utils.getFloatSourceConstant("SPEED_POLICEMAN") * EELevelObject.myCharacterRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_gooddog)
            {
                return (Utils.getFloatSourceConstant("SPEED_GOODDOG") * EELevelObject.myCharacterRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_boat)
            {
                // For example, SPEED_BOAT 4, character run coefficient 1.5 and boat coefficient
                // 0.5 give 3.
                return (Utils.getFloatSourceConstant("SPEED_BOAT") * EELevelObject.myCharacterRunSpeedCoeff * RescueTeamLevel.myBoatRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_helicopter)
            {
                return (Utils.getFloatSourceConstant("SPEED_HELICOPTER") * EELevelObject.myCharacterRunSpeedCoeff * RescueTeamLevel.myHelicopterRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_bulldozer)
            {
                return (Utils.getFloatSourceConstant("SPEED_BULLDOZER") * EELevelObject.myCharacterRunSpeedCoeff * RescueTeamLevel.myBulldozerRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_cranemachine)
            {
                return (Utils.getFloatSourceConstant("SPEED_CRANEMACHINE") * EELevelObject.myCharacterRunSpeedCoeff * RescueTeamLevel.myCraneRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_liftcabine)
            {
                return (Utils.getFloatSourceConstant("SPEED_LIFTCABINE") * EELevelObject.myCharacterRunSpeedCoeff * RescueTeamLevel.myLiftCabineRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_plane)
            {
                return (Utils.getFloatSourceConstant("SPEED_PLANE") * EELevelObject.myCharacterRunSpeedCoeff * RescueTeamLevel.myPlaneRunSpeedCoeff);
            }

            if (role == RescueTeamStrings.str_train)
            {
                return (Utils.getFloatSourceConstant("SPEED_TRAIN") * EELevelObject.myCharacterRunSpeedCoeff * RescueTeamLevel.myTrainRunSpeedCoeff);
            }

            // Every dog variant shares unscaled SPEED_DOG. A dog role left off this list falls
            // through to the people speed at the end.
            if (role == RescueTeamStrings.str_dog
                || role == RescueTeamStrings.str_dogForCure
                || role == RescueTeamStrings.str_dogForCureTea
                || role == RescueTeamStrings.str_dogForCurecold
                || role == RescueTeamStrings.str_dogfirstaidkit
                || role == RescueTeamStrings.str_dogForBoat
                || role == RescueTeamStrings.str_dogForLiftBase
                || role == RescueTeamStrings.str_dogForBulldozer
                || role == RescueTeamStrings.str_dogForHelicopter1
                || role == RescueTeamStrings.str_dogSavedByHelicopter
                || role == RescueTeamStrings.str_dogForGooddog)
            {
                return Utils.getFloatSourceConstant("SPEED_DOG");
            }

            if (role == RescueTeamStrings.str_cat
                || role == RescueTeamStrings.str_catForCure
                || role == RescueTeamStrings.str_catForCureTea
                || role == RescueTeamStrings.str_catForCurecold
                || role == RescueTeamStrings.str_catfirstaidkit
                || role == RescueTeamStrings.str_catForBoat
                || role == RescueTeamStrings.str_catForLiftBase
                || role == RescueTeamStrings.str_catForBulldozer
                || role == RescueTeamStrings.str_catForHelicopter1
                || role == RescueTeamStrings.str_catSavedByHelicopter
                || role == RescueTeamStrings.str_catForGooddog)
            {
                return Utils.getFloatSourceConstant("SPEED_CAT");
            }

            if (role == RescueTeamStrings.str_kangaroo)            
            {
                return Utils.getFloatSourceConstant("SPEED_KANGAROO");
            }

            if (role == RescueTeamStrings.str_panda)
            {
                return Utils.getFloatSourceConstant("SPEED_PANDA");
            }

            if (role == RescueTeamStrings.str_bear)
            {
                return Utils.getFloatSourceConstant("SPEED_BEAR");
            }
            
            // Fallback for any role not matched above.
            return (Utils.getFloatSourceConstant("SPEED_PEOPLE") * EELevelObject.myCharacterRunSpeedCoeff);
        }

        /// <summary>
        /// Role-based variant. The lambdas call getRunSpeedByRole and getJobSpeedByRole on every
        /// evaluation and multiply by the GameplayCoefficientsManager value for the role, so a
        /// coefficient changed later takes effect on the next call.
        /// </summary>
        private static void setupSpeedAndUnitWorkComponents(SpeedComponent speedComponent,
            UnitGoalComponent unitWorkComponent, Str role)
        {
            speedComponent.speedFunction = () =>
            {
                return (getRunSpeedByRole(role) * 
                        GameplayCoefficientsManager.getCharacterSpeedCoefficient(role));
            };

            unitWorkComponent.myCurrentWorkTimeSlowCoefficient = () =>
            {
                return (getJobSpeedByRole(role) *
                        GameplayCoefficientsManager.getCharacterWorkTimeCoefficient(role)
                    );
            };
        }

        /// <summary>
        /// Fixed variant: the lambdas capture the two floats and always return them unchanged.
        /// </summary>
        private static void setupSpeedAndUnitWorkComponents(SpeedComponent speedComponent,
            UnitGoalComponent unitWorkComponent, float speedValue, float jobSpeedValue)
        {
            speedComponent.speedFunction = () =>
            {
                return speedValue;
            };

            unitWorkComponent.myCurrentWorkTimeSlowCoefficient = () =>
            {
                return jobSpeedValue;
            };
        }
     
        /// <summary>
        /// Relies on myRocket and myRocketParticleSystem created in initGameLogic. Unity's main
        /// module is a struct that forwards settings to its particle system, so setting loop on the
        /// local copy takes effect.
        /// </summary>
        public static void startFireworks(bool loop = false)
        {
            ParticleSystem.MainModule mainModule = myRocketParticleSystem.main;
            mainModule.loop = loop;        
            myRocketParticleSystem.Play();
            myRocket.setActive(true);
        }
        
        /// <summary>
        /// Stops emission and hides the rocket; the delayed job in completeLevel calls it.
        /// </summary>
        public static void stopAndHideFireworks()
        {
            myRocketParticleSystem.Stop();
            myRocket.setActive(false);
        }

        /// <summary>
        /// Schedules four salute sounds relative to delay: at delay, +1500, +2250 and +2500 ms.
        /// completeLevel calls it with 0 and 3000, giving sounds at 0, 1500, 2250, 2500, 3000,
        /// 4500, 5250 and 5500 ms.
        /// </summary>
        public void playFireworksSound(int delay)
        {
            GameLogic.Instance.stage.getTImer().CallDelayed(delay, () =>
            {                
                GameLogic.Instance.soundManager.playSound("salute");

            }, "FireLaunch");
            GameLogic.Instance.stage.getTImer().CallDelayed(delay + 1500, () =>
            {                
                GameLogic.Instance.soundManager.playSound("salute");

            }, "FireBoom1");
            GameLogic.Instance.stage.getTImer().CallDelayed(delay + 2250, () =>
            {                
                GameLogic.Instance.soundManager.playSound("salute");

            }, "FireBoom2");
            GameLogic.Instance.stage.getTImer().CallDelayed(delay + 2500, () =>
            {                
                GameLogic.Instance.soundManager.playSound("salute");

            }, "FireAfter");
        }
        
        /// <summary>
        /// Builds the border set under one holder. Top and bottom planes sit at y +12.8 and -12.8
        /// with the HSBA shader. The left and right side pieces come from the same "earleft"
        /// animator resource. The call at the end scales and places the side pieces for the current
        /// screen.
        /// </summary>
        private void createOuterBorders()
        {
            myScreenBordersHolder = BaseObject.createObject<BaseObject>();
            myScreenBordersHolder.name = "ScreenBordersHolder";
            GameLogic.Instance.stage.addChild(myScreenBordersHolder);

            BaseObject screenBorderObjectTop = BaseObject.createObject<BaseObject>();
            screenBorderObjectTop.name = "screenBorderObjectTop";
            MeshUtils.createPlaneMesh(screenBorderObjectTop, 25.6f, 7.4f);
            screenBorderObjectTop.initializeRendererHolder();

            myScreenBordersHolder.addChild(screenBorderObjectTop, new Vector3(0f, 12.8f,0));
            screenBorderObjectTop.rendererHolder.allocMaterial("top", MaterialUtils.shaderHSBA);
            screenBorderObjectTop.rendererHolder.setHSBA(new Vector4(0, 0, -100f, 1));
            screenBorderObjectTop.rendererHolder.updateShader();
            
            // The bottom plane repeats the top plane's mesh size, shader and HSBA value at the
            // opposite y.
            BaseObject screenBorderObjectBottom = BaseObject.createObject<BaseObject>();
            screenBorderObjectBottom.name = "screenBorderObjectBottom";
            MeshUtils.createPlaneMesh(screenBorderObjectBottom, 25.6f, 7.4f);
            myScreenBordersHolder.addChild(screenBorderObjectBottom, new Vector3(0f, -12.8f, 0));
            screenBorderObjectBottom.initializeRendererHolder();
            screenBorderObjectBottom.rendererHolder.allocMaterial("bottom", MaterialUtils.shaderHSBA);
            screenBorderObjectBottom.rendererHolder.setHSBA(new Vector4(0, 0, -100f, 1));
            screenBorderObjectBottom.rendererHolder.updateShader();
            
            myScreenBorderObjectLeft = AnimatorRegistry.createFromResource<MeshAnimator>(Str.create("earleft"));
            myScreenBorderObjectLeft.setSequence(SystemStrings.str_idle0, SequenceSwitchType.Normal);
            myScreenBorderObjectLeft.setFrame(0);
            myScreenBorderObjectLeft.registerForUpdates();
            myScreenBorderObjectLeft.name = "screenBorderObjectLeft";
            MeshUtilsRuntimeData runtimeData = myScreenBorderObjectLeft.getEntity().get<MeshUtilsRuntimeData>(MeshUtilsRuntimeData.uniqueID);
            // Width is measured before any scaling, from the left piece's bounds; the right piece
            // uses the same resource, so this width serves both.
            myScreenBorderObjectOriginalWidth = myScreenBorderObjectLeft.getBoundsMaxX(runtimeData) - myScreenBorderObjectLeft.getBoundsMinX(runtimeData);            
            // The left piece is placed from the 16:9 left edge by its own minimum bound; the
            // update method recomputes this at each scale.
            myScreenBordersHolder.addChild(myScreenBorderObjectLeft , new Vector3(CameraUtils.getMinX16x9() + myScreenBorderObjectLeft.getBoundsMinX(runtimeData), 0f, 0f));
            
            
            myScreenBorderObjectRight = AnimatorRegistry.createFromResource<MeshAnimator>(Str.create("earleft"));
            myScreenBorderObjectRight.setSequence(SystemStrings.str_idle0, SequenceSwitchType.Normal);
            myScreenBorderObjectRight.setFrame(0);
            myScreenBorderObjectRight.registerForUpdates();
            myScreenBorderObjectRight.name = "screenBorderObjectRight";

            runtimeData = myScreenBorderObjectRight.getEntity().get<MeshUtilsRuntimeData>(MeshUtilsRuntimeData.uniqueID);
            // The right piece uses negative coefficients throughout, -1 here, while the left one
            // uses positive ones; updateGraphics applies the value before its bounds are read for
            // placement.
            runtimeData.myCoefficient = -1f;
            runtimeData.updateGraphics();

            // Mirrors the left placement, using the maximum bound from the 16:9 right edge.
            myScreenBordersHolder.addChild(myScreenBorderObjectRight,
                new Vector3(
                    
                    CameraUtils.getMaxX16x9() + myScreenBorderObjectRight.getBoundsMaxX(runtimeData),
                        0f, 0f)
            );
            
            updateOuterBordersSizeAndPosition();
        }

        /// <summary>
        /// Scales the side pieces to fill the space past the 16:9 area. widthExtra is the distance
        /// from the 16:9 right edge to the camera's right edge. If it exceeds the original width,
        /// the coefficient is their ratio: 3 over 2 gives 1.5 for the left and -1.5 for the right.
        /// Otherwise the pieces keep 1 and -1, and each is then repositioned from its bounds at the
        /// new scale.
        /// </summary>
        private void updateOuterBordersSizeAndPosition()
        {
            float widthExtra = CameraUtils.getRightTopPoint().x - CameraUtils.getMaxX16x9();
            if (myScreenBorderObjectLeft != null)
            {
                MeshUtilsRuntimeData runtimeData = myScreenBorderObjectLeft.getEntity().get<MeshUtilsRuntimeData>(MeshUtilsRuntimeData.uniqueID);            
                if (widthExtra > myScreenBorderObjectOriginalWidth)
                {
                    runtimeData.myCoefficient = widthExtra / myScreenBorderObjectOriginalWidth;
                }
                else
                {
                    runtimeData.myCoefficient = 1;
                }
                runtimeData.approximatePositionX = CameraUtils.getMinX16x9() + myScreenBorderObjectLeft.getBoundsMinX(runtimeData);
                runtimeData.updateGraphics();
            }

            if (myScreenBorderObjectRight != null)
            {
                MeshUtilsRuntimeData runtimeData = myScreenBorderObjectRight.getEntity().get<MeshUtilsRuntimeData>(MeshUtilsRuntimeData.uniqueID);
                if (widthExtra > myScreenBorderObjectOriginalWidth)
                {
                    runtimeData.myCoefficient = -widthExtra / myScreenBorderObjectOriginalWidth;
                }
                else
                {
                    runtimeData.myCoefficient = -1;
                }
                runtimeData.approximatePositionX = CameraUtils.getMaxX16x9() + myScreenBorderObjectRight.getBoundsMaxX(runtimeData);
                runtimeData.updateGraphics();
            }
        }
        
        /// <summary>
        /// The null check allows calls before createOuterBorders has run.
        /// </summary>
        public void setOuterBordersVisible(bool isVisible)
        {
            if (myScreenBordersHolder != null)
            {
                myScreenBordersHolder.setActive(isVisible);
            }
        }

        /// <summary>
        /// Opens with fog and the window tweens, and returns the window to the caller.
        /// </summary>
        public static AuthorsWindow openAuthorsWindow()
        {
            return GameLogic.Instance.windowManager.openWindowWithFog<RescueTeamAuthorsWindow>(
                str_DataWindows_authors, WindowType.System, BaseConfig.Instance.windowTweens);
        }

        /// <summary>
        /// Opens with fog but without the window tweens argument, unlike options and authors.
        /// </summary>
        public static void openChangePlayerWindow()
        {
            GameLogic.Instance.windowManager.openWindowWithFog<RescueTeamChangePlayerWindow>(
                str_DataWindows_changePlayerWindow, WindowType.System);
        }

        /// <summary>
        /// Walks every global resource index and writes 500 to the profile key
        /// "&lt;name&gt;_SHOP_POINTS" for each non-empty name; empty names are skipped.
        /// </summary>
        public override void addGlobalResource()
        {
            for (int i = 0; i < GameLogic.Instance.globalResourcesManager.getGlobalResourceCount(); i++)
            {
                var name = GameLogic.Instance.globalResourcesManager.getNameOfResourceAtIndex(i);
                if (!Str.isNullOrEmpty(name))
                {
                    GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(name + "_SHOP_POINTS", 500);
                }
            }
        }

        /// <summary>
        /// Both main menu paths share one fabric type, and so do the map, extra map and debug map
        /// paths.
        /// </summary>
        private void registerWindowFabrics()
        {
            GameLogic.Instance.windowManager.registerWindowFabric(
                str_DataWindows_mainMenuStandard,
                new MainMenuWindowFabric());

            GameLogic.Instance.windowManager.registerWindowFabric(
                str_DataWindows_mainMenuCollector,
                new MainMenuWindowFabric());

            GameLogic.Instance.windowManager.registerWindowFabric(
                str_DataWindows_map,
                new RescueTeamMapWindowFabric());
            
            GameLogic.Instance.windowManager.registerWindowFabric(
                str_DataWindows_mapExtra,
                new RescueTeamMapWindowFabric());
            
            GameLogic.Instance.windowManager.registerWindowFabric(
                str_DataWindows_debugMap,
                new RescueTeamMapWindowFabric());

            GameLogic.Instance.windowManager.registerWindowFabric(
                str_DataWindows_evidence,
                new EvidenceWindowFabric());

            GameLogic.Instance.windowManager.registerWindowFabric(
                str_DataWindows_criminalTags,
                new CriminalTagsWindowFabric());

            GameLogic.Instance.windowManager.registerWindowFabric(
                str_DataWindows_MessageGodBox,
                new ni.game.based.MessageGodBoxFabric());
        }

        private void registerManuscriptFabrics()
        {
            Manuscript.addFactoryClass(new OpenFaceTutorialBox());
        }

        /// <summary>
        /// In forced 4:3 mode the camera is readjusted and four layers are excluded on every frame.
        /// This is skipped while GameLogic is being destroyed.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (BaseConfig.FORCE_4x3 && !GameLogic.Instance.isDestroying())
            {
                CameraUtils.adjustBetween_21x9_And_4x3(BaseConfig.Instance.getCamera(), 5.4f);

                CameraUtils.excludeLayer(BaseConfig.Instance.getCamera(), "Offscreen");
                CameraUtils.excludeLayer(BaseConfig.Instance.getCamera(), "Offscreen1");
                CameraUtils.excludeLayer(BaseConfig.Instance.getCamera(), "CompoundButton");
                CameraUtils.excludeLayer(BaseConfig.Instance.getCamera(), "SlideArea");
            }
        }

        /// <summary>
        /// After the base handling, achievements are reloaded for the new player; a failed load is
        /// reported to the debug screen and the reset still runs. The variables
        /// "global.shop0.purchase.counter" through "global.shop15.purchase.counter" are then set to
        /// 1 or 0, one for each shop item from 0 to 15.
        /// </summary>
        protected override void onChangePlayerHandler(ChangePlayerEvent evt)
        {
            base.onChangePlayerHandler(evt);

            try
            {
                AchieveManager.loadConfig("achieve");
            }
            catch (Exception re)
            {
                GameLogic.Instance.debugScreen.registerException(re);
            }
            AchieveManager.reset("achieve");

            for (int i = 0; i < 16; i++)
            {
                GameLogic.Instance.variablesManager.setVariableValue(
                    Str.create("global.shop" + i.ToString() + ".purchase.counter"), RescueTeamLogicHelper.isShopItemPurchased(i) ? 1 : 0);
            }
        }

        private void onChangeScreenSize()
        {
            updateOuterBordersSizeAndPosition();
        }

        /// <summary>
        /// Makes sure a profile exists before selecting the default player. If none exists and
        /// loading the config throws, a default config is created and an error info window is
        /// shown. The player switch then waits until that window closes and runs in a zero-delay
        /// stage timer job. This path returns early and skips the camera filter.
        /// </summary>
        private void onMainMenuLoaded(UIWindowBaseObject windowObject)
        {
            if (!GameLogic.Instance.userProfilesManager.isProfileExisting())
            {
                try
                {
                    GameLogic.Instance.userProfilesManager.loadConfig();
                }
                catch (Exception)
                {
                    GameLogic.Instance.userProfilesManager.createDefaultProfileConfig();

                    InfoWindow infoWindow = GameLogic.Instance.windowManager.openWindowWithFog<InfoWindow>(
                        str_DataWindows_infoWindow, WindowType.System);
                    infoWindow.setInfoText("%USER_PROFILES_INFO_FILE_ERROR%");
                    infoWindow.setClosedDelegate(new NoArgDelegate(() =>
                    {
                        GameLogic.Instance.stage.getTImer().CallDelayed(0, () =>
                        {
                            BaseBootManager.tryToChangePlayer(GameLogic.Instance.userProfilesManager.getDefaultUserName());
                            (windowObject as MainMenuWindow).setUserName(
                                GameLogic.Instance.userProfilesManager.getDefaultUserName());
                        }, "SetOrCreatePlayerJob");
                    }));
                    return;
                }
            }
            
            // Normal path: switch to the default user, show that name in the main menu, then load
            // the camera filter if needed.
            BaseBootManager.tryToChangePlayer(GameLogic.Instance.userProfilesManager.getDefaultUserName());
            (windowObject as MainMenuWindow).setUserName(
                GameLogic.Instance.userProfilesManager.getDefaultUserName());
            
            loadCameraFilterIfNecessary();
        }
        
        /// <summary>
        /// On each level load outside teardown, stores the level number as last played under the
        /// extra or normal keys and resets the completed flag to false. For example, level 7 in
        /// normal mode writes "&lt;user&gt;_LAST_PLAYED_LEVEL" = 7. The level UI is then
        /// initialised in a zero-delay job, and shop upgrades are applied to work-time variables.
        /// </summary>
        protected override void onLevelLoadedHandler(LevelLoadedEvent anEvent)
        {
            base.onLevelLoadedHandler(anEvent);
            if (!GameLogic.Instance.isDestroying())
            {
                int levelNum = anEvent.levelObject.getLevelNum();
                if (LogicHelper.isExtraMode())
                {
                    GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(
                        GameLogic.Instance.userProfilesManager.getCurrentUserName() + "_LAST_PLAYED_EXTRA_LEVEL"
                        , levelNum);
                    GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(
                        GameLogic.Instance.userProfilesManager.getCurrentUserName() + "_WAS_LAST_PLAYED_EXTRA_LEVEL_COMPLETED"
                        , false);
                }
                else
                {

                    GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(
                        GameLogic.Instance.userProfilesManager.getCurrentUserName() + "_LAST_PLAYED_LEVEL"
                        , levelNum);
                    GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(
                        GameLogic.Instance.userProfilesManager.getCurrentUserName() + "_WAS_LAST_PLAYED_LEVEL_COMPLETED"
                        , false);
                }
                GameLogic.Instance.levelManager.createUnshadingTween(0.5f);
                
                // The UI initialises in a zero-delay stage timer job instead of inline in this
                // handler.
                GameLogic.Instance.stage.getTImer().CallDelayed(0, () =>
                {                                
                    myLevelMainUIWindow.initialize();
                    showUI(true);

                    
                }, "ShowLevelUIJob");

                // Each upgrade sets the work time from the variable's default, never from its
                // current value, so repeated loads do not compound. When purchased, the default
                // times the speed constant is truncated to int: 7 × 0.5 = 3.5 becomes 3. Otherwise
                // the default is restored. Item 1 covers worker build times, item 2 the 2k/3k/4k
                // worker times with FIREMAN_SPEED, and item 8 the cave time.
                if (RescueTeamLogicHelper.isShopItemPurchased(1))
                {
                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorkerBuild4k, (int)(TypeConvert.asFloat(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorkerBuild4k))
                                                                               * Utils.getFloatSourceConstant("WORKER_BUILD_SPEED")));

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorkerBuild6k, (int)(TypeConvert.asFloat(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorkerBuild6k))
                                                                               * Utils.getFloatSourceConstant("WORKER_BUILD_SPEED")));
                }
                else
                {

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorkerBuild4k, (TypeConvert.asInt(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorkerBuild4k))));

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorkerBuild6k, (TypeConvert.asInt(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorkerBuild6k))));
                }
                
                if (RescueTeamLogicHelper.isShopItemPurchased(2))
                {

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorker2k, (int)(TypeConvert.asFloat(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorker2k))
                                                                               * Utils.getFloatSourceConstant("FIREMAN_SPEED")));

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorker3k, (int)(TypeConvert.asFloat(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorker3k))
                                                                               * Utils.getFloatSourceConstant("FIREMAN_SPEED")));

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorker4k, (int)(TypeConvert.asFloat(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorker4k))
                                                                               * Utils.getFloatSourceConstant("FIREMAN_SPEED")));
                }
                else
                {

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorker2k, (TypeConvert.asInt(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorker2k))));

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorker3k, (TypeConvert.asInt(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorker3k))));

                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeForWorker4k, (TypeConvert.asInt(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeForWorker4k))));
                }
                
                if (RescueTeamLogicHelper.isShopItemPurchased(8))
                {
                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeCave, (int)(TypeConvert.asFloat(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeCave))
                                                                               * Utils.getFloatSourceConstant("WORKER_DIG_SPEED")));
                }
                else
                {
                    GameLogic.Instance.variablesManager.setVariableValue(str_workTimeCave, (TypeConvert.asInt(GameLogic.Instance.variablesManager.getVariableDefaultValue(str_workTimeCave))));
                }
            }            
        }

        /// <summary>
        /// Hides the level UI after the base unload handling.
        /// </summary>
        protected override void onLevelUnLoadedHandler(LevelUnLoadedEvent anEvent)
        {
            base.onLevelUnLoadedHandler(anEvent);
            showUI(false);
        }
       
        /// <summary>
        /// All four source-constant lookups go to BaseConfig.
        /// </summary>
        public override int getIntSourceConstant(string key)
        {
            return BaseConfig.Instance.getIntSourceConstant(key);
        }

        public override float getFloatSourceConstant(string key)
        {
            return BaseConfig.Instance.getFloatSourceConstant(key);
        }

        public override bool getBoolSourceConstant(string key)
        {
            return BaseConfig.Instance.getBoolSourceConstant(key);
        }

        public override Str getStrSourceConstant(string key)
        {
            return BaseConfig.Instance.getStrSourceConstant(key);
        }

        /// <summary>
        /// The dialog window opens as a popup with the configured dialog tweens.
        /// </summary>
        public override BaseDialogWindow createDialogWindow()
        {
            return GameLogic.Instance.windowManager.openWindow<RescueTeamDialogWindow>(str_DataWindows_DialogScreen, WindowType.Popup, BaseConfig.Instance.dialogTweens);
        }

        /// <summary>
        /// Returns the work-time coefficient for the role of the target's descriptor. A target
        /// without the component or a descriptor gets 1.
        /// </summary>
        public override float getWorkTimeCoeff(EntityObject targetEntity)
        {
            TargetInfoComponent targetRescueTeamComponent =
                targetEntity.get<TargetInfoComponent>(TargetInfoComponent.uniqueID);
            if (targetRescueTeamComponent != null && targetRescueTeamComponent.myDescriptor != null)
            {
                return GameplayCoefficientsManager.getTargetWorkTimeCoefficient(targetRescueTeamComponent
                        .myDescriptor.getRole());
            }

            return 1;
        }
        
        
        
        /// <summary>
        /// Window paths, passed to window opening and level loading and compared in the
        /// UIWindowLoadedEvent listener.
        /// </summary>
        private static readonly Str str_DataWindows_PauseGameBoxCollector = Str.create("Data/Windows/PauseGameBoxCollector");
        private static readonly Str str_DataWindows_PauseGameBoxStandard = Str.create("Data/Windows/PauseGameBoxStandard");
        private static readonly Str str_DataWindows_options = Str.create("Data/Windows/options");
        private static readonly Str str_DataWindows_achieves = Str.create("Data/Windows/achieves");
        private static readonly Str str_DataWindows_ShopBox = Str.create("Data/Windows/ShopBox");
        private static readonly Str str_DataWindows_AchieveFound = Str.create("Data/Windows/AchieveFound");
        private static readonly Str str_DataWindows_CraftCompleteWindow = Str.create("Data/Windows/CraftCompleteWindow");
        private static readonly Str str_DataWindows_CollectibleFoundWindow = Str.create("Data/Windows/CollectibleFoundWindow");
        private static readonly Str str_DataWindows_CertificateFoundWindow = Str.create("Data/Windows/CertificateFoundWindow");

        private static readonly Str str_DataWindows_LevelWinPopup = Str.create("Data/Windows/LevelWinPopup");

        private static readonly Str str_DataWindows_authors = Str.create("Data/Windows/authors");
        private static readonly Str str_DataWindows_changePlayerWindow = Str.create("Data/Windows/changePlayerWindow");

        private static readonly Str str_DataWindows_mainMenuStandard = Str.create("Data/Windows/mainMenuStandard");
        private static readonly Str str_DataWindows_mainMenuCollector = Str.create("Data/Windows/mainMenuCollector");
        private static readonly Str str_DataWindows_mapExtra = Str.create("Data/Windows/mapExtra");
        private static readonly Str str_DataWindows_map = Str.create("Data/Windows/map");
        private static readonly Str str_DataWindows_debugMap = Str.create("Data/Windows/debugMap");

        private static readonly Str str_DataWindows_infoWindow = Str.create("Data/Windows/infoWindow");
        private static readonly Str str_DataWindows_evidence = Str.create("Data/Windows/evidence");
        private static readonly Str str_DataWindows_criminalTags = Str.create("Data/Windows/criminalTags");
        private static readonly Str str_DataWindows_MessageGodBox = Str.create("Data/Windows/MessageGodBox");
        private static readonly Str str_DataWindows_DialogScreen = Str.create("Data/Windows/DialogScreen");
        private static readonly Str str_DataWindows_ExtraBox = Str.create("Data/Windows/ExtraBox");
        private static readonly Str str_DataWindows_ExtraBox1 = Str.create("Data/Windows/ExtraBox1");

        /// <summary>
        /// Names of the work-time variables that onLevelLoadedHandler rewrites according to shop
        /// purchases.
        /// </summary>
        private static readonly Str str_workTimeCave = Str.create("workTimeCave");

        private static readonly Str str_workTimeForWorker2k = Str.create("workTimeForWorker2k");
        private static readonly Str str_workTimeForWorker3k = Str.create("workTimeForWorker3k");
        private static readonly Str str_workTimeForWorker4k = Str.create("workTimeForWorker4k");
        
        private static readonly Str str_workTimeForWorkerBuild4k = Str.create("workTimeForWorkerBuild4k");
        private static readonly Str str_workTimeForWorkerBuild6k = Str.create("workTimeForWorkerBuild6k");

        private static readonly Str str_thermometerTimeLVL29 = Str.create("thermometerTimeLVL29");
        private static readonly Str str_thermometerTimeLVL31 = Str.create("thermometerTimeLVL31");

        /// <summary>
        /// Public and static so other code can reach the level UI; initGameLogic sets it.
        /// </summary>
        public static LevelMainUIWindow myLevelMainUIWindow;
        private static BaseObject myScreenBordersHolder;

        public LevelWinPopup myLevelWinPopup;
        /// <summary>
        /// Popup windows checked by isCanOpenPauseMenu. Each stays null until initGameLogic opens
        /// it.
        /// </summary>
        private RescueTeamPauseWindow myPauseWindow;
        private AchieveFoundWindow myAchieveFoundTooltip;
        private CraftCompleteWindow myCraftCompleteWindow;
        private CollectibleFoundWindow myCollectibleFoundWindow;
        private CertificateFoundWindow myCertificateFoundWindow;

        private MeshAnimator myScreenBorderObjectLeft;
        private MeshAnimator myScreenBorderObjectRight;

        /// <summary>
        /// Unscaled width of the left border piece; it is the base of the scale ratio.
        /// </summary>
        private float myScreenBorderObjectOriginalWidth;

        /// <summary>
        /// Static so startFireworks and stopAndHideFireworks can be static; created only once, in
        /// initGameLogic.
        /// </summary>
        private static PrefabObject myRocket;
        private static ParticleSystem myRocketParticleSystem;

        /// <summary>
        /// Routes UI and navigation actions by name. Names with no case are ignored unless they
        /// start with "PLAY_LEVEL_", in which case the rest of the string goes to playLevel.
        /// </summary>
        private void onActionEvent(ActionEvent evt)
        {
            switch (evt.ACTION)
            {
                case "REPLAY_LEVEL":
                    replayLevel();
                    break;
                case "PLAY_NEXT_LEVEL":
                    playNextLevel();
                    break;
                case "REPLAY_LEVEL_WITH_CONFIRMATION":

                    // The restart runs only through the action button's delegate; no cancel
                    // delegate is set.
                    ConfirmationWindowMesh confirmRestartWindowMesh =
                        GameLogic.Instance.windowManager.openWindowWithFog<ConfirmationWindowMesh>(
                            getConfirmationResetLevelWindow(), WindowType.System);
                    confirmRestartWindowMesh.setFirstText("%RESTART_LEVEL?%");
                    confirmRestartWindowMesh.setActionButtonText("%YES_BTN%");
                    confirmRestartWindowMesh.setCancelButtonText("%NO_BTN%");

                    confirmRestartWindowMesh.setActionDelegate(() =>
                    {
                        replayLevel();
                    });
                    break;
                case "PAUSE_GAME":
                    // The achieve tooltip is cancelled first because an active tooltip would make
                    // isCanOpenPauseMenu refuse; the rest repeats openPauseMenu.
                    if (myAchieveFoundTooltip != null && myAchieveFoundTooltip.isActive())
                    {
                        myAchieveFoundTooltip.cancelShow();
                    }

                    if (isCanOpenPauseMenu())
                    {
                        OptionsWindow.lastTutorialScriptsState = ManuscriptEngine.isEnabledScriptsForType(SystemStrings.str_tutorial);
                        if(OptionsWindow.lastTutorialScriptsState)
                        {
                            ManuscriptEngine.enableScriptsForType(SystemStrings.str_tutorial, false);
                        }

                        myPauseWindow.showNow();
                    }
                    break;
                case "GOTO_EXTRA_MAP_FROM_LOBBY":
                case "GOTO_EXTRA_MAP":
                    // Stores the extra map as the last map so RETURN_TO_MAP reopens it. Its comics
                    // briefing plays once per profile: when it ends, the flag is set and the map
                    // loads. In demo builds where the ShowComicsAndDialogs debug setting is false
                    // (default true), the briefing is skipped.
                    GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(SystemStrings.str_lastMapEntered.String,
                        str_DataWindows_mapExtra.String);
                    if (GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey("EXTRA_MAP_COMICS_PLAYED", false) ||
                        (BaseApplication.DEMO_IS_ON && !DebugConfig.getBool("ShowComicsAndDialogs", true)))
                    {
                        GameLogic.Instance.levelManager.loadLevelOrWindow(str_DataWindows_mapExtra);
                    }
                    else
                    {
                        loadAndRunBriefing(Str.create("MapExtra"), () =>
                        {
                            GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey("EXTRA_MAP_COMICS_PLAYED", true);
                            GameLogic.Instance.levelManager.loadLevelOrWindow(str_DataWindows_mapExtra);
                        });
                        
                    }
                break;
                case "GOTO_MAP_FROM_LOBBY":
                case "GOTO_MAP":
                     // Same flow as the extra map, using the "MAP_COMICS_PLAYED" flag and the
                     // "Map" briefing.
                     GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(SystemStrings.str_lastMapEntered.String,
                    str_DataWindows_map.String);
                    if (GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey("MAP_COMICS_PLAYED", false) ||
                        (BaseApplication.DEMO_IS_ON && !DebugConfig.getBool("ShowComicsAndDialogs", true)))
                    {
                        GameLogic.Instance.levelManager.loadLevelOrWindow(str_DataWindows_map);
                    }
                    else
                    {
                        loadAndRunBriefing(Str.create("Map"), () =>
                        {
                            GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey("MAP_COMICS_PLAYED", true);
                            GameLogic.Instance.levelManager.loadLevelOrWindow(str_DataWindows_map);
                        });
                        
                    }                                        
                    break;
                case "RETURN_TO_MAP":
                    // Loads whatever path the GOTO map cases last stored under lastMapEntered.
                    GameLogic.Instance.levelManager.loadLevelOrWindow(
                        GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKeyAsStr(
                            SystemStrings.str_lastMapEntered.String));
                    break;
                case "GOTO_DEBUG_MAP":
                    GameLogic.Instance.userProfilesManager.setValueOfCurrentUserProfileByKey(SystemStrings.str_lastMapEntered.String,
                        str_DataWindows_debugMap.String);
                    GameLogic.Instance.levelManager.loadLevelOrWindow(str_DataWindows_debugMap);
                    break;
                case "GOTO_MENU":
                    // The menu choice depends only on COLLECTOR_MODE, while EXTRA_WINDOW below
                    // checks only myIsCollectorMode.
                    if (RescueTeamApplication.COLLECTOR_MODE)
                    {
                        GameLogic.Instance.levelManager.loadLevelOrWindow(str_DataWindows_mainMenuCollector);
                    }
                    else
                    {
                        GameLogic.Instance.levelManager.loadLevelOrWindow(str_DataWindows_mainMenuStandard);
                    }
                    break;
                case "GOTO_EVIDENCE":
                    GameLogic.Instance.windowManager.openWindowWithShadingTween<EvidenceWindow>(str_DataWindows_evidence);
                    break;
                case "GOTO_CRIMINAL_TAGS":
                    GameLogic.Instance.windowManager.openWindowWithShadingTween<CriminalTagsWindow>(str_DataWindows_criminalTags);
                    break;
                case "GOTO_OPTIONS":                    
                    openOptionsWindow();
                    break;
                case "GOTO_ACHIEVES":
                    GameLogic.Instance.windowManager.openWindowWithFog<AchievesWindow>(
                        str_DataWindows_achieves,
                        WindowType.System,
                        BaseConfig.Instance.windowTweens);
                    break;
                case "GOTO_SCIENCE":
                    GameLogic.Instance.windowManager.openWindowWithShadingTween<ShopWindow>(str_DataWindows_ShopBox);
                    break;
                case "GOTO_AUTHORS":
                    openAuthorsWindow();
                    break;
                case "EXTRA_WINDOW":
                    if(BaseApplication.myIsCollectorMode)
                    {
                        GameLogic.Instance.windowManager.openWindowWithShadingTween<ExtraBoxWindow>(str_DataWindows_ExtraBox);
                    }
                    else
                    {
                        GameLogic.Instance.windowManager.openWindowWithShadingTween<ExtraBoxWindow>(str_DataWindows_ExtraBox1);
                    }
                    break;
                case "CHANGE_PLAYER":
                    openChangePlayerWindow();
                    break;
                default:
                    // The prefix must sit at index 0. For example, "PLAY_LEVEL_12" passes "12".
                    if (evt.ACTION.IndexOf("PLAY_LEVEL_") == 0)
                    {
                        playLevel(evt.ACTION.Substring("PLAY_LEVEL_".Length));
                    }
                    break;
            }
        }
    }
}
