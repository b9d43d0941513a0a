/*
 * Rebuilds the level's booster buttons on each initialize and shows or hides the window on demand.
 * Each button starts disabled. A game-timer job enables it and fires BoosterAvailableEvent, and a
 * press disables it again and fires a BoosterEvent for that booster.
 */
using System.Collections.Generic;
using ni.game.based;
using ni.game.logic;
using ni.ui;

namespace rescueteam.ui
{
	// the level's own controls, shown while a level is played: a button for each booster of the
	// level, in the order of their times, that can be used once its time has come
	public class LevelMainUIWindow : UIWindowBaseObject
	{
		private readonly List<NIButtonMesh> myBoosterButtons = new List<NIButtonMesh>();

		public override void initialize()
		{
			base.initialize();

			// Old buttons are destroyed first, so a repeated initialize does not stack duplicates.
			for (int i = 0; i < myBoosterButtons.Count; i++)
			{
				myBoosterButtons[i].destroy();
			}
			myBoosterButtons.Clear();

			RescueTeamLevel level = LevelObject.getLevelObject() as RescueTeamLevel;
			if (level == null)
			{
				return;
			}
			GameLogic.Instance.windowManager.addWindow(this);

			List<BoosterTimePair> boosters = level.getBoosterNamesAndTimes();
			for (int i = 0; i < boosters.Count; i++)
			{
				BoosterTimePair booster = boosters[i];
				NIButtonMesh button = createObject<NIButtonMesh>(this);
				button.name = "BoosterButton" + (i + 1);
				button.myAction = booster.boosterName.String;
				button.setEnabled(false);
				button.addListener((btn) =>
				{
					btn.setEnabled(false);
					GameLogic.Instance.eventManager.fireEvent(new BoosterEvent(booster.boosterName, true, false));
				});
				myBoosterButtons.Add(button);

				// Both values are truncated before subtracting: timeToEnable 12.7 at counter 5.9
				// gives 12 − 5 = 7. A time already passed is clamped to 0.
				int delay = (int)booster.timeToEnable - (int)GameLogic.Instance.gameTimer.getGameTimerCounter();
				GameLogic.Instance.gameTimer.CallDelayed(delay < 0 ? 0 : delay, () =>
				{
					button.setEnabled(true);
					GameLogic.Instance.eventManager.fireEvent(new BoosterAvailableEvent());
				}, "BoosterAvailableJob");
			}
		}

		public void showUI(bool isShow)
		{
			// Hiding is skipped when the window is not active.
			if (isShow) showNow(); else if (isActive()) hideNow();
		}

		public void toggleShowUI()
		{
			showUI(!isActive());
		}
	}
}
