// Stand-in for the analytics service that GameAnalyticsScript holds: each logged event is printed.
using System;

namespace Analytics
{
	public class AnalyticsService
	{
		public void LogEvent(string eventName) => Console.WriteLine("Analytics event: " + eventName);
	}
}
