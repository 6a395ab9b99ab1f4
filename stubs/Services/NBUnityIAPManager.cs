// Stands in for app store billing: there is no store here.
public static class NBUnityIAPManager {
	public static bool IsAvailable() {
		return false;
	}
}
