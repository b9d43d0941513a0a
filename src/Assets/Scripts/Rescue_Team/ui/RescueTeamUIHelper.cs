/*
 * Pins a button 0.9 inside the left 16:9 camera edge at y −4.5, and a logo 1.5 inside the right
 * edge at y 4.5, keeping each object's z.
 */
using ni.camera;
using ni.game.based;
using UnityEngine;

namespace rescueteam.ui
{
	public static class RescueTeamUIHelper
	{
		public static void setLeftBottomButtonPosition(BaseObject button)
		{
			button.transform.localPosition = new Vector3(CameraUtils.getMinX16x9() + 0.9f, -4.5f, button.transform.localPosition.z);
		}

		public static void setSmallLogoPosition(BaseObject logo)
		{
			logo.transform.localPosition = new Vector3(CameraUtils.getMaxX16x9() - 1.5f, 4.5f, logo.transform.localPosition.z);
		}
	}
}
