/*
 * Displays the guide page for one level. openWindow picks one of two window prefabs depending on
 * whether it is opened from inside a level. setup fills the title, the earned stars, the optional
 * three-star and best times, and one scrolling item with guide text, a logo and per-resource
 * amounts. Level numbers past the extra-event start are shown relative to that start.
 * setupNavigationButtons rewires the arrows to re-run setup with the previous or next level, so
 * one window is refilled in place. Profile values are read through keys that join the current user
 * name with the level number.
 */
using System.Collections.Generic;
using ni.animation.mesh;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.game.logic;
using ni.ui;
using ni.utils.calc;
using ni.utils.math;
using ni.utils.str;
using UnityEngine;

namespace rescueteam.ui.extra
{
    public class LevelGuideWindow : UIWindowBase
    {
        public static LevelGuideWindow openWindow(bool isOnLevel = false)
        {
            // Both branches open with fog, WindowType.System and the fabric fade tween; only the
            // prefab path differs.
            if (isOnLevel)
                return GameLogic.Instance.windowManager.openWindowWithFog<LevelGuideWindow>(str_DataWindows_ExtraBoxLevelGuideOnLevel, WindowType.System, UI.tweenFabricFade);
            else
                return GameLogic.Instance.windowManager.openWindowWithFog<LevelGuideWindow>(str_DataWindows_ExtraBoxLevelGuide, WindowType.System, UI.tweenFabricFade);
        }

        private static readonly Str str_DataWindows_ExtraBoxLevelGuide = Str.create("Data/Windows/ExtraBoxLevelGuide");
        private static readonly Str str_DataWindows_ExtraBoxLevelGuideOnLevel = Str.create("Data/Windows/ExtraBoxLevelGuideOnLevel");
        /// <summary>
        /// Created and given readStartData on first use in setup, then kept for later setup calls
        /// on this window.
        /// </summary>
        private DataModel myGameDataModel;

        public void setup(int levelNumber)
        {
            // Extra-event levels are numbered from the event start: with a start of S, level S + 3
            // is labelled 3, while levels up to S keep their own number.
            if (levelNumber > Extra.ExtraEventLevelNumberStart)
            {
                setTextAsIs("levelGuideLabel", L.localization.getText("%extra_level_guide_label%").Replace("{}", (levelNumber - Extra.ExtraEventLevelNumberStart).ToString()));
                setText("secondTitleText", string.Format(L.localization.getText(Str.create("%level_number%")), levelNumber - Extra.ExtraEventLevelNumberStart));
            }
            else
            {
                setTextAsIs("levelGuideLabel", L.localization.getText("%level_guide_label%").Replace("{}", levelNumber.ToString()));
                setText("secondTitleText", string.Format(L.localization.getText(Str.create("%level_number%")), levelNumber));
            }


            setupNavigationButtons(levelNumber);

            Str gameMode = GameLogic.Instance.userProfilesManager.getCurrentUserName();
            // The key joins the current user name, "_STARS_LEVEL_" and the level number, so each
            // profile keeps separate results.
            int starsCount = GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(gameMode + "_STARS_LEVEL_" + levelNumber);

            // Star i is shown only when i < starsCount: with 2 stars Star0 and Star1 are active
            // and Star2 is hidden.
            for (int i = 0; i < 3; ++i)
            {
                MeshAnimatorObject star = getChildByName<MeshAnimatorObject>("Star" + i);
                star.setActive(i < starsCount);
            }

            if (L.isThreeStarsProgressShowed())
            {
                // The model is fetched and readStartData runs only once per window, even across
                // navigation.
                if (myGameDataModel == null)
                {
                    myGameDataModel = L.tinymdl.getGameDataModel();
                    myGameDataModel.readStartData();
                }

                LevelData levelData = myGameDataModel.getLevelData(levelNumber);
                int threeStarsLevelTime = 0;
                if (levelData != null)
                {
                    // The stored three-star time is lowered by one and turned into milliseconds:
                    // 90 becomes 89000. A level with no data shows zero.
                    threeStarsLevelTime = (levelData.ThreeStarsLevelTime - 1) * 1000;
                    // Profiles named with RescueTeamStrings.str_newbie get extra time added, in
                    // the same milliseconds the string formatter receives.
                    if (GameLogic.Instance.userProfilesManager.getCurrentUserName() == RescueTeamStrings.str_newbie)
                        threeStarsLevelTime += A.d.C("NewbieMode3StarsExtraTime");
                }
                setTextAsIs("3starsTime", StringUtils.millisecondsToMMSSTimeString(threeStarsLevelTime));

                // The best time is read with the same user-name-and-level key scheme as the stars,
                // and is formatted the same way as the three-star time.
                int yourTime = GameLogic.Instance.userProfilesManager.getValueOfCurrentUserProfileByKey(gameMode + "_BEST_TIME_LEVEL_" + levelNumber);
                setTextAsIs("yourTime", StringUtils.millisecondsToMMSSTimeString(yourTime));
            }
            else
            {
                // When three-star progress is off, the four time texts are hidden; each is
                // null-checked so prefabs that lack some of them still work.
                TextObjectTMP threeStarsTimeLabel = getChildByName<TextObjectTMP>("3starsTimeLabel");
                if (threeStarsTimeLabel != null)
                    threeStarsTimeLabel.setActive(false);
                TextObjectTMP threeStarsTimeValue = getChildByName<TextObjectTMP>("3starsTime");
                if (threeStarsTimeValue != null)
                    threeStarsTimeValue.setActive(false);
                TextObjectTMP yourTimeLabel = getChildByName<TextObjectTMP>("yourTimeLabel");
                if (yourTimeLabel != null)
                    yourTimeLabel.setActive(false);
                TextObjectTMP yourTimeValue = getChildByName<TextObjectTMP>("yourTime");
                if (yourTimeValue != null)
                    yourTimeValue.setActive(false);
            }

            NISlideAreaNew slideArea = getChildByName<NISlideAreaNew>("LevelGuideSlideArea");
            // Resetting clears the item built for the previously shown level before the template
            // is set again.
            slideArea.resetContent();
            IGridLayout gridLayout = slideArea.getContentContainer();
            gridLayout.setGridItemTemplate("Data/Windows/ExtraPassingLevel");
            gridLayout.setParameters(1, 0, 0.1f, 0.1f);

            string guideTextString = L.localization.getText("%level_" + levelNumber + "_guide%");
            // The height estimate follows the guide length, as in the other extra windows: 400
            // characters give 7.1 + 8 = 15.1 in Korean and 7.1 + 1.6 = 8.7 otherwise.
            if (Game.getCurrentLocaleKey() == SystemStrings.str_koLocaleKey)
                gridLayout.setItemHeight(7.1f + guideTextString.Length * 0.02f);
            else
                gridLayout.setItemHeight(7.1f + guideTextString.Length * 0.004f);

            // The callback receives the created control, casts it to BaseObject and fills its
            // guide text, logo and resource rows; guideTextString is computed before it so the
            // same text drives both the height and the content.
            gridLayout.setup(1, (id, control) =>
            {
                BaseObject item = (BaseObject)control;
                item.getChildByName<TextObjectTMP>("guide_txt").setText(guideTextString);

                MeshAnimatorObject levelLogo = item.getChildByName<MeshAnimatorObject>("LevelLogo");
                if (levelLogo != null)
                {
                    levelLogo.setMesh(Str.create("extraguide" + levelNumber));
                    correctStencilMask(levelLogo.myMeshAnimator);
                }

                // Unlike the cached model above, this one is fetched and given readData each time
                // the callback runs, and its level data supplies the resource amounts.
                DataModel tmpDataModel = L.tinymdl.getGameDataModel();
                tmpDataModel.readData();
                LevelData tmpLevelData = tmpDataModel.getLevelData(levelNumber);
                // Each resource variable is placed in the row named by its order: a variable with
                // order 2 fills resourceIcon2 and resourceText2. A negative order means the
                // variable has no row, and it is skipped.
                List<CalcVarBase> resourceList = L.extralevellist.getVariables(SystemStrings.str_resource);
                for (int i = 0; i < resourceList.Count; ++i)
                {
                    Str varName = resourceList[i].getName();
                    int resourceOrder = L.tinymdl.getGameDataModel().getResourceOrder(varName);
                    if (resourceOrder >= 0)
                    {
                        MeshAnimatorObject resourceIcon = item.getChildByName<MeshAnimatorObject>("resourceIcon" + resourceOrder);
                        TextObjectTMP resourceText = item.getChildByName<TextObjectTMP>("resourceText" + resourceOrder);
                        // A row is filled only if both its icon and its text exist in the
                        // template.
                        if (resourceText != null && resourceIcon != null)
                        {
                            resourceIcon.setMesh(LogicHelper.getIconName(varName));
                            correctStencilMask(resourceIcon.myMeshAnimator);
                            // A variable with no value for this level shows 0.
                            int value = 0;
                            object tmpValue = tmpLevelData.getVariableValue(varName);
                            if (tmpValue != null)
                                value = TypeConvert.asInt(tmpValue);
                            resourceText.setTextAsIs(StringUtils.formatInt(value));
                        }
                    }
                }
            });
            
            slideArea.setWheelEnabled(true);
        }

        private static void correctStencilMask(ni.animation.mesh.MeshAnimator meshAnimator)
        {
            meshAnimator.rendererHolder.StencilMask = 0xFF;
            meshAnimator.rendererHolder.StencilComp = 3;
            meshAnimator.rendererHolder.updateShader();
        }

        private void setupNavigationButtons(int levelNumber)
        {
            NIButtonMesh leftButton = getChildByName<NIButtonMesh>("LeftButton");
            NIButtonMesh rightButton = getChildByName<NIButtonMesh>("RightButton");

            // Both arrows must exist; otherwise navigation is left untouched.
            if (leftButton != null && rightButton != null)
            {
                leftButton.removeAllListeners();
                rightButton.removeAllListeners();

                // Level 1 is the lower bound, so the left arrow is disabled there.
                leftButton.setEnabled(levelNumber > 1);
                leftButton.addListener((b) =>
                {
                    int level = levelNumber - 1;
                    setup(level);
                });

                // The && binds tighter than ||, so the level must be below the last extra level
                // and then either already be before the first unpassed level or both cheat flags
                // must be set.
                rightButton.setEnabled(levelNumber < Extra.ExtraEventLevelNumberStart + Extra.ExtraEventLevelCount && (levelNumber < LogicHelper.getFirstNotPassedLevel() || Cheats.needAllUnlocked && Cheats.needOpenAllExtraLevels));
                rightButton.addListener((b) =>
                {
                    int level = levelNumber + 1;
                    setup(level);
                });
            }
        }

        protected override void setBackButtonPosition()
        {
            RescueTeamUIHelper.setLeftBottomButtonPosition(myBackButtonMesh);
        }
    }
}
