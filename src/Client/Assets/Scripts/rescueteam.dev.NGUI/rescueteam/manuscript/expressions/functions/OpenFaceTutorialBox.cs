/*
 * Defines a tutorial-box expression built with the key "faceTutorialBox": create returns a new
 * instance, and createMessageBox fills myMessageWindow with a FaceTutorialBox made through
 * BaseObject.createObject.
 */
using ni.game.based;
using ni.manuscript.expressions.functions;
using rescueteam.ui;

namespace rescueteam.manuscript
{
    public class OpenFaceTutorialBox : OpenTutorialBox
    {
        public OpenFaceTutorialBox() : base("faceTutorialBox") { }

        public override ni.manuscript.expressions.IManuscriptExpression create() 
		{ 
			return new OpenFaceTutorialBox(); 
		}

        protected override void createMessageBox() 
        { 
            myMessageWindow = BaseObject.createObject<FaceTutorialBox>(null);
        }
    }
}
