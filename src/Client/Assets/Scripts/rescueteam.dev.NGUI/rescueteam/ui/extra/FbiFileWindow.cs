/*
 * Shows one numbered file page in an extra-content window. setup fills the title and a single
 * scrolling item from localized keys built from the index, and wires the left and right buttons to
 * call setup again with the neighbouring index, so the same window is refilled in place. The right
 * button opens the next file only once the player's first unpassed level reaches that file's
 * configured level, unless a cheat flag is set. Icon meshes get their stencil values rewritten
 * after setMesh.
 */
using ni.game.based;
using ni.game.logic;
using ni.game.based.ui;
using ni.ui;
using ni.utils.math;
using ni.utils.str;

namespace rescueteam.ui.extra
{
    public class FbiFileWindow : UIWindowBase
    {
        public void setup(int index)
        {
            setText("secondTitleText", "%fbiFile" + index + "%");
            setText("leftDataText", "%secretData%");

            NIButtonMesh leftButton = getChildByName<NIButtonMesh>("LeftButton");
            // Listeners are cleared first because each arrow click calls setup again on this
            // window; without this, every visited page would add one more handler and a single
            // click would fire several setup calls.
            leftButton.removeAllListeners();
            leftButton.setEnabled(index > A.d.C("fbiFilesMinIndex"));
            leftButton.addListener((b) =>
            {
                setup(index - 1);
            });

            NIButtonMesh rightButton = getChildByName<NIButtonMesh>("RightButton");
            rightButton.removeAllListeners();

            int firstNotPassedLevel = LogicHelper.getFirstNotPassedLevel();
            // The limit comes from the next file's key: on page 2 the key is
            // "fbiFile3AllowedFromLevel". If that value were 10 and the first unpassed level were
            // 8, then 8 < 10 and the button stays disabled unless Cheats.needAllUnlocked is set.
            rightButton.setEnabled(index < A.d.C("fbiFilesMaxIndex") && (Cheats.needAllUnlocked || !(firstNotPassedLevel < A.d.C("fbiFile" + (index + 1) + "AllowedFromLevel"))));
            rightButton.addListener((b) =>
            {
                setup(index + 1);
            });

            NISlideAreaNew slideArea = getChildByName<NISlideAreaNew>("SlideArea");
            // Clearing first drops the previous page's item before the template and height are set
            // for the new one.
            slideArea.resetContent();
            IGridLayout gridLayout = slideArea.getContentContainer();
            gridLayout.setGridItemTemplate("Data/Windows/ExtraBoxFbiFileItem");
            gridLayout.setParameters(1, 0, 0.1f, 0.1f);

            string textString = L.localization.getText("%fbiFileDescription" + index + "%");
            // The item height grows with the description length, faster for the Korean locale: a
            // 500-character text gives 7.1 + 500 * 0.02 = 17.1 in Korean and 7.1 + 500 * 0.004 =
            // 9.1 otherwise.
            if (Game.getCurrentLocaleKey() == SystemStrings.str_koLocaleKey)
                gridLayout.setItemHeight(7.1f + textString.Length * 0.02f);
            else
                gridLayout.setItemHeight(7.1f + textString.Length * 0.004f);

            gridLayout.setup(1, (id, control) =>
            {
                BaseObject item = (BaseObject)control;
                item.setText("descriptionText", textString);

                MeshAnimatorObject icon = item.getChildByName<MeshAnimatorObject>("topIcon");
                if (icon != null)
                {
                    icon.setMesh(Str.create("headerencyclopedia" + index));
                    correctStencilMask(icon.myMeshAnimator);
                }
            });


            slideArea.setWheelEnabled(true);
        }

        private static readonly Str str_headerencyclopedia1 = Str.create("headerencyclopedia1");

        protected override void setBackButtonPosition()
        {
            RescueTeamUIHelper.setLeftBottomButtonPosition(myBackButtonMesh);
        }

        private static void correctStencilMask(ni.animation.mesh.MeshAnimator meshAnimator)
        {
            // Sets the stencil mask to 0xFF and the comparison value to 3, then updateShader
            // applies both; the callers run this right after setMesh on each icon.
            meshAnimator.rendererHolder.StencilMask = 0xFF;
            meshAnimator.rendererHolder.StencilComp = 3;
            meshAnimator.rendererHolder.updateShader();
        }
    }
}
