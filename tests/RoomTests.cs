/*
 * Plays each room of the game through a Player that takes text commands (click, wait, back, show)
 * and returns a text dump of the screen, then checks the loaded scene, popup text, PlayerPrefs,
 * the static Ads.shown list and the character's animation. Every test first calls Enter, which
 * clears the saved prefs and the static popup and ads state, writes the given prefs and only then
 * builds the Player, so the room reads them when it loads. Tests cover room navigation, buying
 * rooms and items with coins, and the bedroom's light, sleep and energy cycle.
 */
using System.Linq;
using AdNetwork;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rooms share the engine's one scene and the game's statics, as in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a room through the example's scenes and the stand-in's frames.</summary>
public abstract class RoomTest {

	/// <summary>
	/// Prefix for GameObject.Find paths under the button canvas; Unity adds "(Clone)" to the names
	/// of instantiated objects, so the full hierarchy path must carry it.
	/// </summary>
	protected const string Canvas = "EpicBasicButtonCanvas(Clone)/";

	/// <summary>
	/// Prefs are written before the Player exists because the room reads them at load; for example,
	/// Enter(MAIN_ROOM, ("MyCoins", 1250)) starts a room holding 1250 coins and nothing unlocked.
	/// </summary>
	protected static Player Enter(string room, params (string key, int value)[] prefs){
		PlayerPrefs.DeleteAll();
		foreach((string key, int value) in prefs){
			PlayerPrefs.SetInt(key, value);
		}
		// A popup flag left set by an earlier test would make the next room ignore navigation and
		// Back, as NavigationAndBackAreIgnoredWhileAPopupIsOpen shows.
		PopupPanel.isPopupPanelActive = false;
		Ads.shown.Clear();
		return new Player(room);
	}

	/// <summary>
	/// GameObject.Find returns null for missing or inactive objects, which the tests use to assert
	/// that a lock indicator is gone.
	/// </summary>
	protected static GameObject Find(string path) => GameObject.Find(path);
	/// <summary>
	/// Throws if no popup is open, so call it only after a tap that opens one.
	/// </summary>
	protected static string Label() => Find("PopupCanvas(Clone)/PopupPanel/Label").GetComponent<Text>().text;
	/// <summary>
	/// Null here means no animation has been started on the character.
	/// </summary>
	protected static string Playing() => AnimationHandler._instance.myCharacter.GetComponent<Animation>().playing;
	protected static string Scene() => Application.loadedLevelName;
}

public class EnteringAndLeavingRooms : RoomTest {

	/// <summary>
	/// Names shared by the item buttons ("Button - Animation " + item) and their unlock keys
	/// ("Animation" + item).
	/// </summary>
	static readonly string[] Items = {"Drums", "Synthesizer", "Violin", "Guitar", "Trumpet", "Whistle", "Harp", "Piano", "Saxophone", "Xylophone", "Mixer", "Balaphone", "Flute", "Sing"};

	[Fact]
	public void EachRoomSpawnsItsCharacterAndCanvasWithLocksBalanceAndItsOwnButtonMarked(){
		foreach((string room, string button) in new[]{(Scenes.MAIN_ROOM, "Main sprite=spriteMainroomAlt"), (Scenes.BATH_ROOM, "Bathroom sprite=spriteBathroomAlt"), (Scenes.BED_ROOM, "Bedroom sprite=spriteBedroomAlt"), (Scenes.GYM_ROOM, "Gym sprite=spriteGymAlt"), (Scenes.PLAYGROUND_ROOM, "Playground sprite=spritePlayroomAlt")}){
			// The dump holds one line per object, with "key=value" details such as sprite or text;
			// the current room's button carries its Alt sprite.
			string screen = Enter(room).Do("show");
			Assert.Contains("\nCharacter(Clone)\n", screen);
			Assert.Contains("Button - " + button + "\n", screen);
			Assert.Contains("CoinsNumber text=\"0\"", screen);
			Assert.NotNull(Find(Canvas + "RoomButtons/Button - Gym/Lock Indicator"));
			Assert.NotNull(Find(Canvas + "RoomButtons/Button - Playground/Lock Indicator"));
		}
		// Checks the item locks in the last room the loop entered.
		Assert.All(Items, item => Assert.NotNull(Find(Canvas + "Charachter Animations/Button - Animation " + item + "/Lock Indicator")));

		// Setting each unlock key to 1 and the room keys "Gym" and "PlayGround" removes every lock
		// indicator checked below.
		Enter(Scenes.MAIN_ROOM, Items.Select(item => ("Animation" + item, 1)).Concat(new[]{("MyCoins", 1250), ("Gym", 1), ("PlayGround", 1)}).ToArray());
		Assert.Equal("1250", Find(Canvas + "Money/CoinsNumber").GetComponent<Text>().text);
		Assert.Null(Find(Canvas + "RoomButtons/Button - Gym/Lock Indicator"));
		Assert.Null(Find(Canvas + "RoomButtons/Button - Playground/Lock Indicator"));
		Assert.All(Items, item => Assert.Null(Find(Canvas + "Charachter Animations/Button - Animation " + item + "/Lock Indicator")));
	}

	[Fact]
	public void RoomButtonsFadeThenLoadTheirRoom(){
		// Each start is the Gym, so every target scene differs from the current one.
		foreach((string button, string room) in new[]{("Main", Scenes.MAIN_ROOM), ("Bathroom", Scenes.BATH_ROOM), ("Bedroom", Scenes.BED_ROOM)}){
			Player player = Enter(Scenes.GYM_ROOM);
			player.Do("click Button - " + button);
			// At 0.2 s the scene has not changed and the fader's alpha is part way between 0.2 and
			// 0.9; by 0.7 s in total the new room has loaded.
			player.Do("wait 0.2");
			Assert.Equal(Scenes.GYM_ROOM, Scene());
			Assert.InRange(Find("ScreenFader").GetComponent<Image>().color.a, 0.2f, 0.9f);
			player.Do("wait 0.5");
			Assert.Equal(room, Scene());
		}
	}

	[Fact]
	public void BackButtonAndDeviceBackKeyLoadMainScene(){
		// "click Button - Back" and the "back" command both end in the scene named "MainScene".
		Enter(Scenes.BATH_ROOM).Do("click Button - Back");
		Assert.Equal("MainScene", Scene());
		Enter(Scenes.BATH_ROOM).Do("back");
		Assert.Equal("MainScene", Scene());
	}

	[Fact]
	public void CoinsButtonOpensFreeCoinsRememberingTheRoom(){
		Enter(Scenes.BED_ROOM).Do("click Button - Coins");
		Assert.Equal(Scenes.FREE_COINS_SCENE, Scene());
		// The room is kept in a static field here, while the MiniGames button below stores it in
		// PlayerPrefs instead.
		Assert.Equal(Scenes.BED_ROOM, RoomUIManager.previousLoadedLevel);
	}

	[Fact]
	public void MiniGamesButtonOpensMiniGamesStoresTheRoomAndShowsAnInterstitial(){
		Enter(Scenes.GYM_ROOM).Do("click Button - MiniGames");
		Assert.Equal(Scenes.MINI_GAMES_SCENE, Scene());
		Assert.Equal(Scenes.GYM_ROOM, PlayerPrefs.GetString(Scenes.PREVIOUS_LOADED_LEVEL));
		Assert.Equal(new[]{"interstitial"}, Ads.shown);
	}

	[Fact]
	public void CrossPromotionButtonShowsTheCrossPromotionAd(){
		Enter(Scenes.MAIN_ROOM).Do("click CrossPromoButton");
		Assert.Equal(new[]{"cross-promotion"}, Ads.shown);
	}

	[Fact]
	public void RefreshCoinsRedrawsTheBalance(){
		// Changing the pref from 5 to 40 after load shows nothing new until RefreshCoins is
		// called, which then draws 40.
		Player player = Enter(Scenes.MAIN_ROOM, ("MyCoins", 5));
		PlayerPrefs.SetInt("MyCoins", 40);
		RoomUIManager.instance.RefreshCoins();
		Assert.Contains("CoinsNumber text=\"40\"", player.Do("show"));
	}
}

public class BuyingAndActions : RoomTest {

	[Fact]
	public void BuyingARoomWithEnoughCoinsUnlocksItAndTheNextTapEntersIt(){
		// Each case pairs a button with the scene whose name becomes its purchase key and with the
		// wording of its prompt.
		foreach((string button, string room, string question) in new[]{("Gym", Scenes.GYM_ROOM, "the Gym"), ("Playground", Scenes.PLAYGROUND_ROOM, "the Playground room")}){
			Player player = Enter(Scenes.MAIN_ROOM, ("MyCoins", 1250));
			player.Do("click Button - " + button);
			Assert.Equal("Do you want to buy " + question + " for 1000 coins?", Label());
			player.Do("click Button - OK");
			// 1250 - 1000 leaves 250 coins.
			Assert.Equal(250, PlayerPrefs.GetInt("MyCoins"));
			Assert.True(PlayerPrefs.HasKey(room));
			Assert.Null(Find(Canvas + "RoomButtons/Button - " + button + "/Lock Indicator"));
			Assert.Equal("Room Purchased Successfully..!", Label());
			Assert.True(PopupPanel.isPopupPanelActive);
			// The first OK closes the success popup; the balance check covers both dumps together.
			Assert.Contains("CoinsNumber text=\"250\"", player.Do("click Button - OK") + player.Do("show"));
			// Once bought, the same button enters the room after its fade.
			player.Do("click Button - " + button);
			player.Do("wait 1");
			Assert.Equal(room, Scene());
		}
	}

	[Fact]
	public void TooFewCoinsShowsNotEnoughAndCancelChangesNothing(){
		// 999 is one coin short of the 1000 price, so OK leads to the refusal popup.
		Player player = Enter(Scenes.MAIN_ROOM, ("MyCoins", 999));
		player.Do("click Button - Gym");
		player.Do("click Button - OK");
		Assert.Equal("You do not have enough coins to buy the room!", Label());
		Assert.Equal(999, PlayerPrefs.GetInt("MyCoins"));
		Assert.False(PlayerPrefs.HasKey(Scenes.GYM_ROOM));
		Assert.NotNull(Find(Canvas + "RoomButtons/Button - Gym/Lock Indicator"));
		// OK dismisses the refusal; Cancel on the next prompt removes the popup canvas and clears
		// the flag without spending.
		player.Do("click Button - OK");
		player.Do("click Button - Playground");
		player.Do("click Button - Cancel");
		Assert.Null(Find("PopupCanvas(Clone)"));
		Assert.False(PopupPanel.isPopupPanelActive);
		Assert.Equal(999, PlayerPrefs.GetInt("MyCoins"));
		Assert.False(PlayerPrefs.HasKey(Scenes.PLAYGROUND_ROOM));
	}

	[Fact]
	public void ALockedItemIsBoughtFromItsButtonAndThenTheSameTapPlaysIt(){
		// Thirteen main-room items at 300 coins, then buttons whose item names differ from their
		// labels, such as "Sing" playing "Singing"; 1000 coins covers each price.
		var items = new[]{"Drums", "Synthesizer", "Violin", "Guitar", "Trumpet", "Whistle", "Harp", "Piano", "Saxophone", "Xylophone", "Mixer", "Balaphone", "Flute"}
			.Select(item => (Scenes.MAIN_ROOM, "Button - Animation " + item, item, 300))
			.Concat(new[]{(Scenes.BATH_ROOM, "Button - Animation Sing", "Singing", 200), (Scenes.PLAYGROUND_ROOM, "Button - Jump", "Jumping", 300), (Scenes.GYM_ROOM, "Button - WalkOn", "Walking", 150), (Scenes.GYM_ROOM, "Button - RunOn", "Running", 150)});
		foreach((string room, string button, string item, int cost) in items){
			Player player = Enter(room, ("MyCoins", 1000));
			player.Do("click " + button);
			Assert.Equal("Do you want to buy the " + item + " for " + cost + " coins?", Label());
			player.Do("click Button - OK");
			Assert.Equal(item + " Purchased Successfully..!", Label());
			Assert.Equal(1000 - cost, PlayerPrefs.GetInt("MyCoins"));
			Assert.Null(Find(button + "/Lock Indicator"));
			player.Do("click Button - OK");
			// The tap that opened the purchase prompt now plays the bought item by name.
			player.Do("click " + button);
			Assert.Equal(item, Playing());
		}
	}

	[Fact]
	public void DanceAndFartPlayOnTheCharacter(){
		Player player = Enter(Scenes.BATH_ROOM);
		// These two actions play at zero coins, with no purchase prompt.
		player.Do("click Button - Animation 1");
		Assert.Equal("Dance", Playing());
		player.Do("click Button - Animation 2");
		Assert.Equal("Fart", Playing());
	}

	[Fact]
	public void SuspendedActionsIgnoreTapsUntilTheNextRoomIsLoaded(){
		Player player = Enter(Scenes.MAIN_ROOM);
		// With actions suspended, taps start no animation and open no purchase popup; loading
		// another room clears the flag.
		AnimationHandler._instance.suspendActions = true;
		player.Do("click Button - Animation 1");
		player.Do("click Button - Animation Drums");
		Assert.Null(Playing());
		Assert.Null(Find("PopupCanvas(Clone)"));
		player.Do("click Button - Bathroom");
		Assert.False(AnimationHandler._instance.suspendActions);
	}

	[Fact]
	public void NavigationAndBackAreIgnoredWhileAPopupIsOpen(){
		Player player = Enter(Scenes.BATH_ROOM);
		// Opens the Gym purchase prompt; every following command, including a one-second wait,
		// leaves the room and the prompt unchanged.
		player.Do("click Button - Gym");
		foreach(string command in new[]{"click Button - Main", "click Button - Bathroom", "click Button - Bedroom", "click Button - Playground", "click Button - Back", "back", "wait 1"}){
			player.Do(command);
		}
		Assert.Equal(Scenes.BATH_ROOM, Scene());
		Assert.Equal("Do you want to buy the Gym for 1000 coins?", Label());
	}
}

public class Bedroom : RoomTest {

	/// <summary>
	/// Each use toggles the bedroom light.
	/// </summary>
	const string Light = "click Button - LightToggleButton";

	[Fact]
	public void LightOffDarkensTheRoomShowsStarsChargesAndTheCharacterFallsAsleep(){
		Player player = Enter(Scenes.BED_ROOM);
		player.Do(Light);
		string screen = player.Do("show");
		// Light off sets the light intensity to 0, tints the room grey (112), shows the light-on
		// sprite and the blinking stars.
		foreach(string shown in new[]{"Room Light intensity=0\n", "Background color=112,112,112", "BedTop color=112,112,112", "BedBottom color=112,112,112", "LightToggleButton sprite=spriteLightOn", "\nBlinkingStars\n"}){
			Assert.Contains(shown, screen);
		}
		// Sleep is delayed, so nothing plays at once; by 3 s the character sleeps and energy has
		// risen from its starting 0.
		Assert.Null(Playing());
		screen = player.Do("wait 3") + player.Do("show");
		Assert.Contains("Character(Clone) animation=Sleep", screen);
		Assert.Contains("SleepParticles particles=on", screen);
		Assert.True(PlayerPrefs.GetInt("Energy") > 0);
	}

	[Fact]
	public void LightOnWakesASleepingCharacterWithAStretchThenIdleInItsAwakeInBedPose(){
		// Sound is on here so the stretching sound can be asserted.
		Player player = Enter(Scenes.BED_ROOM, ("Sound", 1));
		player.Do(Light);
		player.Do("wait 3");
		DetectActions actions = AnimationHandler._instance.myCharacter.GetComponent<DetectActions>();
		// The awake-in-bed pose is changed before waking so the test can tell that it is applied
		// when the stretch ends.
		actions.myPosAwakeInBed = new Vector3(1, 2, 3);
		actions.myRotAwakeInBed = new Vector3(0, 90, 0);
		player.Do(Light);
		string screen = player.Do("show");
		foreach(string shown in new[]{"Room Light intensity=0.5", "LightToggleButton sprite=spriteLightOff", "Character(Clone) animation=Stretching", "AnimationHandler sound=stretching"}){
			Assert.Contains(shown, screen);
		}
		foreach(string hidden in new[]{"BlinkingStars", "SleepParticles", "color=112"}){
			Assert.DoesNotContain(hidden, screen);
		}
		int energy = PlayerPrefs.GetInt("Energy");
		// Still stretching at 3.4 s, idle by 3.7 s, with the sound stopped and no more energy
		// gained after light on.
		player.Do("wait 3.4");
		Assert.Equal("Stretching", Playing());
		player.Do("wait 0.3");
		Assert.Equal("Idle", Playing());
		Assert.Equal(new Vector3(1, 2, 3), actions.transform.position);
		Assert.Equal(new Vector3(0, 90, 0), actions.transform.localEulerAngles);
		Assert.False(AnimationHandler._instance.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(energy, PlayerPrefs.GetInt("Energy"));
	}

	[Fact]
	public void LightOnBeforeThePendingSleepCancelsIt(){
		Player player = Enter(Scenes.BED_ROOM);
		player.Do(Light);
		// Turning the light back on before the 3 s delay means nothing plays and no particles
		// appear even after 5 s.
		player.Do(Light);
		player.Do("wait 5");
		Assert.Null(Playing());
		Assert.Null(Find("SleepParticles"));
	}

	[Fact]
	public void EnergyRisesWhileChargingAndStopsAt100(){
		Player player = Enter(Scenes.BED_ROOM, ("Energy", 90));
		player.Do(Light);
		player.Do("wait 1");
		// Energy goes from 90 to 95 in one second and stops at 100 after six seconds in all.
		Assert.Equal(95, PlayerPrefs.GetInt("Energy"));
		player.Do("wait 5");
		Assert.Equal(100, PlayerPrefs.GetInt("Energy"));
	}

	[Fact]
	public void MusicPlaysOnlyWithSoundOnAndTheActionButtonsAreHidden(){
		string screen = Enter(Scenes.BED_ROOM).Do("show");
		// The bedroom has no animation buttons, and its camera plays music only when the Sound
		// pref is 1.
		Assert.Contains("\nMain Camera\n", screen);
		Assert.DoesNotContain("Button - Animation", screen);
		Assert.Contains("Button - MiniGames", screen);
		Assert.Contains("Main Camera sound=music", Enter(Scenes.BED_ROOM, ("Sound", 1)).Do("show"));
	}
}
