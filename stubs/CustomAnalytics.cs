// Stand-in for the analytics service: it sends nothing and prints each event.
using UnityEngine;

public static class CustomAnalytics
{
	public static void logLevelStarted(string eventName, string level) => Debug.Log("Analytics: " + eventName + level);
	public static void logLevelFailed(string eventName, string level) => Debug.Log("Analytics: " + eventName + level);
	public static void logLevelCompleted(string eventName, string level) => Debug.Log("Analytics: " + eventName + level);
	public static void logDesignEvent(string eventName) => Debug.Log("Analytics: " + eventName);
}
