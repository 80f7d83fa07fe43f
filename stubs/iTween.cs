// Stand-in for iTween's camera fade: nothing is drawn here, so the four calls do nothing.
public static class iTween {
	public static void CameraFadeAdd() { }
	public static void CameraFadeFrom(float amount, float time) { }
	public static void CameraFadeTo(float amount, float time) { }
	public static void CameraFadeDestroy() { }
}
