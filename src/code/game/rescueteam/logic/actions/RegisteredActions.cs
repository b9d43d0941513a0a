/*
 * Declares fourteen action types, each overriding only createInstance to return a freshly
 * constructed object of its own class. No fields are copied into the new object, so a created
 * instance starts with default state rather than the state of the object it was made from. Any
 * further action in this set follows the same shape, with createInstance naming its own type so
 * the returned object has the right class.
 */
using ni.game.logic.actions;

namespace rescueteam.logic.actions {
	// actions registered by RescueTeamBootManager whose behaviour is not in this repository
	public class SetSelectorByObjName : ActionBase {
		/// <summary>
		/// Returns a new object instead of this, so each call yields a separate instance.
		/// </summary>
		public override ActionBase createInstance() {
			return new SetSelectorByObjName();
		}
	}

	public class FireResourceAddedEvent : ActionBase {
		public override ActionBase createInstance() {
			return new FireResourceAddedEvent();
		}
	}

	public class DelayProgressbarAction : ActionBase {
		public override ActionBase createInstance() {
			return new DelayProgressbarAction();
		}
	}

	public class HarvestEffectAction : ActionBase {
		public override ActionBase createInstance() {
			return new HarvestEffectAction();
		}
	}

	public class CreateIconsCarouselAction : ActionBase {
		public override ActionBase createInstance() {
			return new CreateIconsCarouselAction();
		}
	}

	public class CreateMovingCloudAction : ActionBase {
		public override ActionBase createInstance() {
			return new CreateMovingCloudAction();
		}
	}

	public class CheckCraftAction : ActionBase {
		public override ActionBase createInstance() {
			return new CheckCraftAction();
		}
	}

	public class AddActorToBase : ActionBase {
		public override ActionBase createInstance() {
			return new AddActorToBase();
		}
	}

	public class GooddogSwimWorkAction : ActionBase {
		public override ActionBase createInstance() {
			return new GooddogSwimWorkAction();
		}
	}

	public class AddThermometerAction : ActionBase {
		public override ActionBase createInstance() {
			return new AddThermometerAction();
		}
	}

	public class CirclesEffectAction : ActionBase {
		public override ActionBase createInstance() {
			return new CirclesEffectAction();
		}
	}

	public class OpenFailedMenuAction : ActionBase {
		public override ActionBase createInstance() {
			return new OpenFailedMenuAction();
		}
	}

	/// <summary>
	/// ThrowObject and AddActorToBase follow the same pattern, though their names lack the Action
	/// suffix.
	/// </summary>
	public class ThrowObject : ActionBase {
		public override ActionBase createInstance() {
			return new ThrowObject();
		}
	}

	public class TraderCounterAction : ActionBase {
		public override ActionBase createInstance() {
			return new TraderCounterAction();
		}
	}
}
