/*
 * Data-driven action that changes animation parts of the entity's mesh drawable. It matches parts
 * by name, can randomize a sequence's frame rate, switches the sequence, and shows or hides each
 * part. Settings are read from JSON in loadFromJson and applied in process. Process invokes the
 * completion callback before returning, whether or not its conditions pass.
 */
using ni.utils.str;
using ni.game.logic;
using ni.serialization;
using ni.utils.math;
using ni.game.logic.actions;
using ni.animation.mesh;
using ni.game.logic.features;
using entity_id = ni.game.logic.EntityObject;

namespace rescueteam.logic.features {
	//"partName": "PIPE1",
	//"show": true
	public class ChangePartAction : ActionBase {
		private string myPartName; //PIPE1, LADDER, CRANE, STARTU
		private bool isRandomFPS = false;
		private bool isShow;
		private Str mySequence;

		public override void loadFromJson(JsonSerializer json) {
			base.loadFromJson(json);

			myPartName = json.getString("partName", "");
			mySequence = json.getStr("sequence");
			// When true (the default), a part's name must match exactly. When false, any part
			// whose name contains the text is affected, so "PIPE" hits both "PIPE1" and "PIPE2".
			searchFoolName = json.getBool("searchFoolName", true);

			isRandomFPS = json.getBool("randomFPS", false);

			isShow = json.getBool("show", true);
		}

		public override ActionBase createInstance() {
			return new ChangePartAction();
		}

		private bool searchFoolName = true;
		public override void process(FeatureBase feature, entity_id entity, Job complete) {
			base.process(feature, entity, complete);

			if (!checkAllConditions(entity)) {
				complete.Invoke();
				return;
			}

			var animator = entity.get<EEMeshAnimator>(EEMeshAnimator.uniqueID).getDrawable();
			var parts = animator.getParts();

			// Every matching part is changed, not just the first.
			if (searchFoolName) {
				for (int i = 0; i < parts.Count; i++) {
					if (parts[i].mySequenceName == Str.create(myPartName)) {
						// Assumes each matched part is a MeshAnimator; the cast throws otherwise.
						MeshAnimator meshAnimator = ((MeshAnimator)parts[i].mySequencePart);
						if (isRandomFPS) {
							// The frame rate is picked separately for each part, so matched parts
							// can animate out of step.
							meshAnimator.setSequenceFPS(mySequence, NIMathUtils.randomNormal(10, 20));
						}
						if (!Str.isNullOrEmpty(mySequence)) {
							meshAnimator.setSequence(mySequence, SequenceSwitchType.Normal);
						}
						meshAnimator.setActive(isShow);
					}
				}
			} else {
				for (int i = 0; i < parts.Count; i++) {
					if (parts[i].mySequenceName.ToString().Contains(myPartName)) {
						MeshAnimator meshAnimator = ((MeshAnimator)parts[i].mySequencePart);
						if (isRandomFPS) {
							meshAnimator.setSequenceFPS(mySequence, NIMathUtils.randomNormal(10, 20));
						}
						if (!Str.isNullOrEmpty(mySequence)) {
							meshAnimator.setSequence(mySequence, SequenceSwitchType.Normal);
						}
						meshAnimator.setActive(isShow);
					}
				}
			}

			complete.Invoke();
		}
	}

}
