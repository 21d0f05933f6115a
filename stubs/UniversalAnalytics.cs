// Stand-in for the Google Universal Analytics plug-in: prints each hit as one line, sends nothing.
using System;

public static class UniversalAnalytics {
	public static void LogScreenView (string screen) => Console.Out.WriteLine ("[Analytics] screen " + screen);

	public static void LogEvent (string category, string action, string label, long value) =>
		Console.Out.WriteLine ("[Analytics] event " + category + " / " + action + " / " + label + " / " + value);
}
