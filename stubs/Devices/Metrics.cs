// Stand-in for the analytics service: logs each event and keeps it.
using UnityEngine;
using System.Collections.Generic;

public static class Metrics
{
	public static List<string> events = new List<string>();

	public static void Event(string name)
	{
		Debug.Log("Metrics event: " + name);
		events.Add(name);
	}

	public static void Reset()
	{
		events.Clear();
	}
}
