/*
 * Action that starts snow on the current level. It creates a particle object, stores it as the
 * level's weather object, attaches it to the grid-ground layer and positions it, then completes.
 */
using ni.utils.str;
using ni.game.logic;
using ni.serialization;
using ni.game.based;
using ni.game.logic.actions;
using ni.game.logic.features;

using entity_id = ni.game.logic.EntityObject;

namespace rescueteam.logic.features {
	//{
	//	"type":"StartSnowAction"
	//}
	public class StartSnowAction : ActionBase {

		public override void loadFromJson(JsonSerializer json) {
			base.loadFromJson(json);
		}

		public override ActionBase createInstance() {
			return new StartSnowAction();
		}

		public override void process(FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			LevelObject levelObject = LevelObject.getLevelObject();

			levelObject.myWeatherObject = ParticlesEffects.snow(Str.create("partsnow"), Str.create("idle0"), 0.2f, 0.2f, 0f, 15f, 2f);

			levelObject.myWeatherObject.TransformDataComponent.ean = false;

			levelObject.GridgroundLayer.addChild(levelObject.myWeatherObject);
			// Placed after addChild. localPosition is measured from the transform's parent, while
			// eulerAngles sets a world-space rotation of 90 degrees about x.
			levelObject.myWeatherObject.transform.localPosition = new UnityEngine.Vector3(0, 6f, -150);
			levelObject.myWeatherObject.transform.eulerAngles = new UnityEngine.Vector3(90, 0, 0);

			complete.Invoke();
		}

	}

}
