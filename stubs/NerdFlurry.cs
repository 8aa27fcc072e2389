// Stand-in for the analytics plug-in: each call prints one line.
using System;

public class NerdFlurry
{
	public void StartSession(string apiKey) => Console.WriteLine("analytics: start session");
	public void LogEvent(string eventName, bool timed) => Console.WriteLine($"analytics: log event {eventName}{(timed ? " (timed)" : "")}");
	public void EndTimedEvent(string eventName) => Console.WriteLine("analytics: end timed event " + eventName);
	public void EndSession() => Console.WriteLine("analytics: end session");
}
