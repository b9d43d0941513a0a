/*
 * Shows one numbered character profile in an extra-content window. setup wires the arrows to
 * re-run setup with the neighbouring index inside configured bounds, then fills a single scrolling
 * item whose texts, icons and counts all come from keys built from that index. Because text
 * heights vary, each title or block is pushed down by the measured height of the element above it.
 * Two blocks carry inline "{n}" markers that are stripped from the text and turned into rows of
 * star icons placed beside it. Every icon gets its stencil values rewritten after its mesh is set.
 */
using ni.animation;
using ni.animation.mesh;
using ni.game.based;
using ni.game.based.text;
using ni.game.based.ui;
using ni.game.logic;
using ni.ui;
using ni.utils.math;
using ni.utils.str;
using UnityEngine;

namespace rescueteam.ui.extra
{
    public class PersonBiographyWindow : UIWindowBase
    {
        /// <summary>
        /// setup may be called repeatedly on the same window through the arrow handlers; each call
        /// clears the listeners and the scroll content before rebuilding.
        /// </summary>
        public void setup(int index)
        {
            setText("secondTitleText", "%biographyPerson" + index + "%");
            setText("leftDataText", "%networkProfile%");

            NIButtonMesh leftButton = getChildByName<NIButtonMesh>("LeftButton");
            leftButton.removeAllListeners();
            leftButton.setEnabled(index > A.d.C("personBiographyMinIndex"));
            leftButton.addListener((b) =>
            {
                setup(index - 1);
            });

            NIButtonMesh rightButton = getChildByName<NIButtonMesh>("RightButton");
            rightButton.removeAllListeners();
            // Unlike the file and level windows, no progress check applies here: only the
            // configured maximum index limits the right arrow.
            rightButton.setEnabled(index < A.d.C("personBiographyMaxIndex"));
            rightButton.addListener((b) =>
            {
                setup(index + 1);
            });

            NISlideAreaNew slideArea = getChildByName<NISlideAreaNew>("SlideArea");
            slideArea.resetContent();
            IGridLayout gridLayout = slideArea.getContentContainer();
            gridLayout.setGridItemTemplate("Data/Windows/ExtraBoxPersonBiographyItem");
            gridLayout.setParameters(1, 0, 0.1f, 0.1f);
            
            string text3 = L.localization.getText("%biographyPerson" + index + "TextBlock3%");
            string text5 = L.localization.getText("%biographyPerson" + index + "TextBlock5%");
            // Only blocks 3 and 5 count toward the height estimate: with 300 + 200 characters the
            // item is 20 + 500 * 0.02 = 30 in Korean and 18 + 500 * 0.004 = 20 otherwise.
            int symbolsCount = text3.Length + text5.Length;
            if (Game.getCurrentLocaleKey() == SystemStrings.str_koLocaleKey)
                gridLayout.setItemHeight(20f + symbolsCount * 0.02f);
            else
                gridLayout.setItemHeight(18f + symbolsCount * 0.004f);

            // text3 and text5 were read before the callback, so the same strings set both the
            // height and the displayed content.
            gridLayout.setup(1, (id, control) =>
            {
                BaseObject item = (BaseObject)control;

                MeshAnimatorObject topIcon = item.getChildByName<MeshAnimatorObject>("topIcon");
                topIcon.setMesh(Str.create("headerprofile" + index));
                correctStencilMask(topIcon.myMeshAnimator);

                // The friend, follower and group counts are the values of A.d.C for keys ending in
                // the index, shown as plain numbers.
                item.setText("friendsCountText", A.d.C("biographyFriends" + index).ToString());
                item.setText("followersCountText", A.d.C("biographyFollowers" + index).ToString());
                item.setText("groupsCountText", A.d.C("biographyGroups" + index).ToString());

                MeshAnimatorObject secondIcon = item.getChildByName<MeshAnimatorObject>("secondIcon");
                secondIcon.setMesh(Str.create("extrarprofileint" + index));
                correctStencilMask(secondIcon.myMeshAnimator);

                TextObjectTMP textBlock1 = item.getChildByName<TextObjectTMP>("textBlock1");
                textBlock1.setText("%biographyPerson" + index + "TextBlock1%");
                TextObjectTMP textBlock2 = item.getChildByName<TextObjectTMP>("textBlock2");
                textBlock2.setText("%biographyPerson" + index + "TextBlock2%");

                // base1 is the common vertical gap added under each measured block before the next
                // element.
                float base1 = 0.33f;
                TextObjectTMP title1 = item.getChildByName<TextObjectTMP>("title1");
                title1.setText("%biographyPerson" + index + "Title1%");
                Vector3 pos1 = title1.transform.localPosition;
                // title1 goes below the taller of the two side-by-side blocks 1 and 2. The shift
                // is added to the template's own position, so it only includes the height of the
                // element directly above.
                title1.transform.localPosition = pos1 + new Vector3(0, -Mathf.Max(textBlock1.getTextHeight(), textBlock2.getTextHeight()) - base1, 0);

                TextObjectTMP textBlock3 = item.getChildByName<TextObjectTMP>("textBlock3");
                textBlock3.setText(text3);
                Vector3 pos = textBlock3.transform.localPosition;
                // textBlock3 is lowered by title1's measured height plus the gap, using the same
                // relative shift.
                textBlock3.transform.localPosition = pos + new Vector3(0, -title1.getTextHeight() - base1, 0);


                TextObjectTMP title2 = item.getChildByName<TextObjectTMP>("title2");
                title2.setText("%biographyPerson" + index + "Title2%");
                Vector3 pos2 = title2.transform.localPosition;
                // title2 is lowered by the height of textBlock3, which must already hold its text
                // for getTextHeight to measure it.
                title2.transform.localPosition = pos2 + new Vector3(0, -textBlock3.getTextHeight() - base1, 0);

                MeshAnimatorObject achieveIcon0 = item.getChildByName<MeshAnimatorObject>("achieveIcon0");
                // Each achievement icon's mesh is the value A.d.aih returns for a key combining
                // the slot number and the index.
                achieveIcon0.setMesh(A.d.aih("biographyAchieveIcon0_" + index));
                correctStencilMask(achieveIcon0.myMeshAnimator);

                MeshAnimatorObject achieveIcon1 = item.getChildByName<MeshAnimatorObject>("achieveIcon1");
                achieveIcon1.setMesh(A.d.aih("biographyAchieveIcon1_" + index));
                correctStencilMask(achieveIcon1.myMeshAnimator);

                MeshAnimatorObject achieveIcon2 = item.getChildByName<MeshAnimatorObject>("achieveIcon2");
                achieveIcon2.setMesh(A.d.aih("biographyAchieveIcon2_" + index));
                correctStencilMask(achieveIcon2.myMeshAnimator);

                item.setText("title3", "%biographyPerson" + index + "Title3%");

                TextObjectTMP textBlock4 = item.getChildByName<TextObjectTMP>("textBlock4");
                // Splitting on '{' leaves the text before the first marker at position 0; each
                // later piece must contain a '}', or the Substring call throws.
                string[] text4Start = L.localization.getText("%biographyPerson" + index + "TextBlock4%").Split('{');
                DisplayObject starHolder1 = item.getChildByName<DisplayObject>("starsHolder1");
                // For "Speed{3}\nStrength{2}" the pieces are "Speed", "3}\nStrength" and "2}". Row
                // 0 gets three stars, row 1 gets two, and the joined text becomes
                // "Speed\nStrength".
                for (int i = 1; i < text4Start.Length; ++i)
                {
                    string str = text4Start[i];
                    int firstBracket = str.IndexOf('}');
                    // The digits between the braces become the star count, and the piece keeps
                    // only what follows the '}'.
                    int starCount = NIMathUtils.ParseToInt(str.Substring(0, firstBracket));
                    text4Start[i] = str.Substring(firstBracket + 1);

                    for (int j = 0; j < starCount; ++j)
                    {
                        MeshAnimator star = createStar();
                        // Stars sit 0.31 apart horizontally, and each marker starts a new row 0.33
                        // lower; i - 1 makes the first marker row 0.
                        starHolder1.addChild(star, new Vector3(j * 0.31f, -(i - 1) * 0.33f, 0));
                    }
                }

                // Joining with an empty separator rebuilds the text without any markers.
                textBlock4.setText(string.Join("", text4Start));

                Vector3 pos4 = starHolder1.transform.localPosition;
                // The holder is moved to the text's width plus 0.5, keeping its y and z, so the
                // star rows start right of the text.
                starHolder1.transform.localPosition = new Vector3(textBlock4.getTextWidth() + 0.5f, pos4.y, pos4.z);

                TextObjectTMP title4 = item.getChildByName<TextObjectTMP>("title4");
                title4.setText("%biographyPerson" + index + "Title4%");
                Vector3 pos5 = title4.transform.localPosition;
                // title4 is lowered by the height of the stripped textBlock4 plus the gap.
                title4.transform.localPosition = pos5 + new Vector3(0, -textBlock4.getTextHeight() - base1, 0);

                TextObjectTMP textBlock5 = item.getChildByName<TextObjectTMP>("textBlock5");
                textBlock5.setText(text5);

                TextObjectTMP textBlock6 = item.getChildByName<TextObjectTMP>("textBlock6");
                Vector3 pos7 = textBlock6.transform.localPosition;
                // textBlock6 is lowered by textBlock5's height plus 0.45 rather than base1, and is
                // moved before its text is set.
                textBlock6.transform.localPosition = pos7 + new Vector3(0, -textBlock5.getTextHeight() - 0.45f, 0);
                // Block 6 is parsed the same way as block 4, with its stars placed in
                // starsHolder2.
                string[] text6Start = L.localization.getText("%biographyPerson" + index + "TextBlock6%").Split('{');
                DisplayObject starHolder2 = item.getChildByName<DisplayObject>("starsHolder2");
                for (int i = 1; i < text6Start.Length; ++i)
                {
                    string str = text6Start[i];
                    int firstBracket = str.IndexOf('}');
                    int starCount = NIMathUtils.ParseToInt(str.Substring(0, firstBracket));
                    text6Start[i] = str.Substring(firstBracket + 1);

                    for (int j = 0; j < starCount; ++j)
                    {
                        MeshAnimator star = createStar();
                        starHolder2.addChild(star, new Vector3(j * 0.31f, -(i - 1) * 0.33f, 0));
                    }
                }
                textBlock6.setText(string.Join("", text6Start));

                Vector3 pos6 = starHolder2.transform.localPosition;
                // As with block 4, the second holder is placed 0.5 past the width of the stripped
                // text.
                starHolder2.transform.localPosition = new Vector3(textBlock6.getTextWidth() + 0.5f, pos6.y, pos6.z);

                TextObjectTMP title5 = item.getChildByName<TextObjectTMP>("title5");
                title5.setText("%biographyPerson" + index + "Title5%");
                Vector3 pos8 = title5.transform.localPosition;
                // title5 uses a larger gap of 0.72 below textBlock6.
                title5.transform.localPosition = pos8 + new Vector3(0, -textBlock6.getTextHeight() - 0.72f, 0);
            });
            slideArea.setWheelEnabled(true);
        }

        private static Str str_smallstartimer1 = Str.create("smallstartimer1");

        /// <summary>
        /// Each call loads a new star from the "smallstartimer1" resource, applies the stencil
        /// settings, sets the idle sequence at frame 0 and names it "star".
        /// </summary>
        private ni.animation.mesh.MeshAnimator createStar()
        {
            MeshAnimator mAnim = AnimatorRegistry.createFromResource<MeshAnimator>(str_smallstartimer1, false, false);
            correctStencilMask(mAnim);
            mAnim.setSequence(SystemStrings.str_idle0, SequenceSwitchType.Normal);
            mAnim.setFrame(0);
            mAnim.name = "star";
            return mAnim;
        }

        protected override void setBackButtonPosition()
        {
            RescueTeamUIHelper.setLeftBottomButtonPosition(myBackButtonMesh);
        }

        /// <summary>
        /// Sets the stencil mask to 0xFF and the comparison value to 3, then updateShader applies
        /// them; it is used for every icon mesh and star in this window.
        /// </summary>
        private static void correctStencilMask(ni.animation.mesh.MeshAnimator meshAnimator)
        {
            meshAnimator.rendererHolder.StencilMask = 0xFF;
            meshAnimator.rendererHolder.StencilComp = 3;
            meshAnimator.rendererHolder.updateShader();
        }
    }
}
