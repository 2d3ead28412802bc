// Starts the game as Unity would and plays it with typed lines (see Session.Do), one command a line.
// Usage: dotnet run --project example [--offline] [--kindle] [PREFS_FILE]
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "endless-runner", "PlayerPrefs.txt");
		foreach(string arg in args)
		{
			if(arg == "--offline") Application.internetReachability = NetworkReachability.NotReachable;
			else if(arg == "--kindle") Scenes.kindle = true;
			else prefs = arg;
		}
		Session session = new Session(prefs);
		string line;
		while(session.Running && (line = Console.ReadLine()) != null)
		{
			Console.Write(session.Do(line));
		}
		PlayerPrefs.Save();
	}
}
