// Stand-in for the push notification plug-in: it writes one line naming what it set up.
using System;

public class PsvPushService {
	public static PsvPushService Instance = new PsvPushService();

	public void PSInit(string icon, string title, string text) {
		Console.WriteLine("push service: icon " + icon + ", title " + title + ", text " + text);
	}
}
