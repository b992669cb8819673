using System;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- [SCENE]: loads SCENE (MainRoom by default), then reads the
/// player's commands from standard input, one a line. At the end it saves PlayerPrefs, as Unity
/// does on quit.
/// </summary>
public static class Program {

	public static void Main(string[] args){
		Player player = new Player(args.Length > 0 ? args[0] : Scenes.MAIN_ROOM);
		string command;
		while((command = Console.ReadLine()) != null){
			Console.Write(player.Do(command));
		}
		PlayerPrefs.Save();
	}
}
