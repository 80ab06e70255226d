// Stand-in for the Google Analytics plug-in: it writes one line with the screen name.
using System;

public class GoogleAnalytics {
	public static GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogScreen(string name) {
		Console.WriteLine("analytics screen: " + name);
	}
}
