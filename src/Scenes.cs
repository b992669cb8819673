/// <summary>Scene names, and the PlayerPrefs key under which the mini-games' return scene is kept.</summary>
public static class Scenes {
	public const string MAIN_ROOM = "MainRoom";
	public const string BATH_ROOM = "BathRoom";
	public const string BED_ROOM = "BedRoom";
	public const string GYM_ROOM = "Gym";
	public const string PLAYGROUND_ROOM = "PlayGround";
	public const string MINI_GAMES_SCENE = "MiniGames";
	public const string FREE_COINS_SCENE = "FreeCoins";
	public const string PREVIOUS_LOADED_LEVEL = "PreviousLoadedLevel";
}
