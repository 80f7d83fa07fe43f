// Stand-in for the Neocortex ad and analytics SDK, not rebuilt: nothing is fetched or shown, and each call
// writes one Debug.Log line that names it and its placement.
using UnityEngine;

namespace NeocortexData {

	public class Neocortex {
		public enum AdPlacement { Default, TOP }

		static readonly Neocortex instance = new();
		static string lastCall;
		static long lastFrame;

		public static Neocortex getInstance() => instance;

		// Nothing is fetched here, so the request is always done.
		public bool isHttpDone() => true;

		public static void onMainMenuG(AdPlacement placement) => Tell("onMainMenuG " + placement);
		public static void onLevelsMenuG(AdPlacement placement) => Tell("onLevelsMenuG " + placement);
		public static void onCustomEventG(string name, AdPlacement placement) => Tell("onCustomEventG " + name + " " + placement);
		public static void showMoreAppsG() => Tell("showMoreAppsG");
		public static void onGameoverG(AdPlacement placement) => Tell("onGameoverG " + placement);
		public static void onPauseMenuG(AdPlacement placement) => Tell("onPauseMenuG " + placement);

		// A call made again frame after frame, as the pause menu's is, is written once.
		static void Tell(string call) {
			if (call != lastCall || Engine.frames > lastFrame + 1)
				Debug.Log("Neocortex." + call);
			lastCall = call;
			lastFrame = Engine.frames;
		}
	}
}
