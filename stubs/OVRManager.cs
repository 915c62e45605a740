// Stand-in for the headset SDK's OVRManager, a device: plain state that a test can read.

public class OVRManager
{
	public static OVRManager instance = new OVRManager();
	public static OVRDisplay display = new OVRDisplay();
	public bool timeWarp;

	internal static void Reset() { instance = new OVRManager(); display = new OVRDisplay(); }
}

public class OVRDisplay
{
	public int recentred;
	public void RecenterPose() => recentred++;
}
