// Stand-in for the analytics service behind AnalyticsManager (nothing is sent anywhere here): records what is sent.
using System.Collections.Generic;
using UnityEngine;

public static class AnalyticsService {
	public static readonly List<string> sent = new List<string>();

	static AnalyticsService() { EngineLoop.onReset += sent.Clear; }

	public static void Send(string kind, string name, int value = 0) { sent.Add(kind + ":" + name + ":" + value); }
}
