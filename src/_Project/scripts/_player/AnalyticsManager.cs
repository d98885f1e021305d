/*
 * Scene singleton that sends progress events and custom events to AnalyticsService.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
	public static AnalyticsManager script;

	public void Awake()
	{
		script = this;
	}

	public static string makeEventNameSafe(string name)
	{
		// Example: "Level 1-2" becomes "Level_1_2"; each disallowed character turns into one
		// underscore.
		return Regex.Replace(name, "[^A-Za-z0-9_]", "_");
	}

	public void trackProgressStart(string level)
	{
		AnalyticsService.Send("progress_start", makeEventNameSafe(level));
	}

	public void trackProgressComplete(string level, int score)
	{
		AnalyticsService.Send("progress_complete", makeEventNameSafe(level), score);
	}

	public void trackProgressFail(string level)
	{
		AnalyticsService.Send("progress_fail", makeEventNameSafe(level));
	}

	public void trackEvent(string name, int value)
	{
		// The name is sent as given, without passing through makeEventNameSafe.
		AnalyticsService.Send("event", name, value);
	}
}
