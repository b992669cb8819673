/*
 * Runs the shared navigation and shop UI for the room scenes. Start spawns the character and the
 * button canvas from Resources, wires the room, back, coins, mini-game and animation buttons, and
 * hides the lock indicator of each item whose key exists in PlayerPrefs. A room button either
 * fades to that scene through ScreenFader or, for a locked gym or playground, opens a confirmation
 * popup and records the pending item in roomClicked. BuyRoom then reads roomClicked, charges the
 * MyCoins preference, stores the unlock key and refreshes the coin label. The bed room also gets a
 * light toggle that puts the character to sleep or wakes it, and dims the bed sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomUIManager : MonoBehaviour {

	/// <summary>
	/// Character object created from Resources in Start. The same object is handed to
	/// AnimationHandler, and later methods reach it through AnimationHandler._instance.myCharacter.
	/// </summary>
	GameObject myCharacter;
	/// <summary>
	/// Key of the item awaiting purchase, compared in BuyRoom against Scenes and Constants keys.
	/// loadGym and loadPlayRoom set it just before showing their confirmation popup.
	/// </summary>
	public string roomClicked;
	/// <summary>
	/// Static, so it survives scene loads. showMiniGames and showCoinsPanel set it to the scene
	/// being left.
	/// </summary>
	public static string previousLoadedLevel;

	/// <summary>
	/// Assigned in Start rather than Awake. It is null until the first room's Start has run, and
	/// after that it points to the latest room's manager.
	/// </summary>
	public static RoomUIManager instance;

	/// <summary>
	/// Highlight sprites. Start puts the one for the current scene on its own navigation button, so
	/// the active room stands out.
	/// </summary>
	public Sprite spriteMainroomAlt;
	public Sprite spriteBathroomAlt;
	public Sprite spriteBedroomAlt;
	public Sprite spritePlayroomAlt;
	public Sprite spriteGymAlt;
	/// <summary>
	/// ChangeLightSprites shows spriteLightOn on the toggle while the light intensity is below 0.2,
	/// and spriteLightOff otherwise.
	/// </summary>
	public Sprite spriteLightOn;
	public Sprite spriteLightOff;

	/// <summary>
	/// Overwritten by each showPopup call with the PopupPanel child of a newly instantiated
	/// PopupCanvas.
	/// </summary>
	GameObject popupPanel;
	GameObject purchasePanel;
	GameObject freeCoins;
	GameObject purchaseCoins;
	GameObject panelMiniGames;

	/// <summary>
	/// Instance of the EpicBasicButtonCanvas prefab. Every navigation and animation button below is
	/// found by child name under it.
	/// </summary>
	GameObject navButtonsCanvas;
	GameObject btnMainroom;
	GameObject btnBathroom;
	GameObject btnBedroom;
	GameObject btnPlayroom;
	GameObject btnGym;
	GameObject btnBack;
	GameObject btnCoins;
	GameObject btnMiniGames;
	GameObject btnAnimationOne;
	GameObject btnAnimationTwo;
	GameObject btnAnimationDrums;
	GameObject btnAnimationViolin;
	GameObject btnAnimationSynthesizer;
	GameObject btnAnimationGuitar;
	GameObject btnAnimationTrumpet;
	GameObject btnAnimationWhistle;
	GameObject btnAnimationHarp;
	GameObject btnAnimationPiano;
	GameObject btnAnimationSaxophone;
	GameObject btnAnimationXylophone;
	GameObject btnAnimationMixer;
	GameObject btnAnimationBalaphone;
	GameObject btnAnimationFlute;
	GameObject btnAnimationSing;
	GameObject btnAnimationJump;
	GameObject btnAnimationWalk;
	GameObject btnAnimationRun;
	
	/// <summary>
	/// Lock Indicator children of the matching buttons. Hiding one is how the UI marks that item as
	/// owned. An instrument lock stays null when its DoIHave flag is false, because Start never
	/// looks it up.
	/// </summary>
	GameObject playGroundLock;
	GameObject gymLock;
	GameObject animationDrumsLock;
	GameObject animationSynthesizerLock;
	GameObject animationViolinLock;
	GameObject animationGuitarLock;
	GameObject animationTrumpetLock;
	GameObject animationWhistleLock;
	GameObject animationHarpLock;
	GameObject animationPianoLock;
	GameObject animationSaxophoneLock;
	GameObject animationXylophoneLock;
	GameObject animationMixerLock;
	GameObject animationBalaphoneLock;
	GameObject animationFluteLock;
	GameObject animationSingLock;
	GameObject animationJumpLock;
	GameObject animationWalkLock;
	GameObject animationRunLock;

	/// <summary>
	/// Text object that shows the MyCoins balance. Start, BuyRoom and RefreshCoins write to it.
	/// </summary>
	GameObject moneyText;

	/// <summary>
	/// Prices in coins, hidden from the Inspector. BuyRoom checks them against MyCoins, and the gym
	/// and playground prices also appear in the confirmation popup text.
	/// </summary>
	[HideInInspector]
	public int gymCost = 1000;
	[HideInInspector]
	public int playgroundCost = 1000;
	[HideInInspector]
	public int animationDrumsCost = 300;
	[HideInInspector]
	public int animationViolinCost = 300;
	[HideInInspector]
	public int animationSynthesizerCost = 300;
	[HideInInspector]
	public int animationGuitarCost = 300;
	[HideInInspector]
	public int animationTrumpetCost = 300;
	[HideInInspector]
	public int animationHarpCost = 300;
	[HideInInspector]
	public int animationWhistleCost = 300;
	[HideInInspector]
	public int animationPianoCost = 300;
	[HideInInspector]
	public int animationSaxophoneCost = 300;
	[HideInInspector]
	public int animationXylophoneCost = 300;
	[HideInInspector]
	public int animationMixerCost = 300;
	[HideInInspector]
	public int animationBalaphoneCost = 300;
	[HideInInspector]
	public int animationFluteCost = 300;
	[HideInInspector]
	public int animationSingCost = 200;
	[HideInInspector]
	public int animationJumpCost = 300;
	[HideInInspector]
	public int animationWalkCost = 150;
	[HideInInspector]
	public int animationRunCost = 150;

	
	/// <summary>
	/// Per-scene switches. Start looks up, wires and unlocks an instrument or sing button only when
	/// its flag is set, so a scene without that button should leave the flag false.
	/// </summary>
	[Header("What Instruments does Character have")]
	public bool DoIHaveDrums;
	public bool DoIHaveDrumSticks;
	public bool DoIHaveSynthesizer;
	public bool DoIHaveViolin;
	public bool DoIHaveGuitar;
	public bool DoIHaveTrumpet;
	public bool DoIHaveWhistle;
	public bool DoIHaveHarp;
	public bool DoIHavePiano;
	public bool DoIHaveSaxophone;
	public bool DoIHaveXylophone;
	public bool DoIHaveXylophoneSticks;
	public bool DoIHaveMixer;
	public bool DoIHaveBalaphone;
	public bool DoIHaveBalaphoneSticks;
	public bool DoIHaveFlute;
	public bool DoISing;

	/// <summary>
	/// Holds the ScreenFader component whose FadeToNewScene coroutine the room load methods start.
	/// </summary>
	GameObject screenFader;
	GameObject crossPromoButton;

	/// <summary>
	/// Found only in the bed room branch of Start. LightOnOff and ChangeLightSprites use them, so
	/// both methods depend on that scene.
	/// </summary>
	GameObject btnLightOnOff;
	GameObject bedBack, bedFront, bedBackground, bedClock;
	/// <summary>
	/// Set in the Inspector. Its intensity also serves as the on/off state: LightOnOff treats
	/// exactly 0 as off.
	/// </summary>
	public GameObject roomLight;


	void Awake(){

	}

	// Use this for initialization
	void Start () {
		instance = this;
		
		// Forces landscape on every room load, regardless of the orientation the previous scene
		// used.
		Screen.orientation = ScreenOrientation.LandscapeLeft; 
		//while in the room always keep iPad awake, wont let the screen go into sleep mode
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// A new character is spawned on each room load. AnimationHandler must get it, plus its
		// DetectActions and AudioSource, before any animation button can be clicked.
		myCharacter = Instantiate (Resources.Load("Character")) as GameObject;
		AnimationHandler._instance.myCharacter = myCharacter;
		AnimationHandler._instance.myCharacterDetectActions = myCharacter.GetComponent<DetectActions>();
		// Resets this static flag on each room entry, so a value left from an earlier scene does
		// not carry over.
		ExtraInteractions.stopSoundRecordingDueToFlush = false;

		// The event camera must be set so the canvas can route clicks. If no object is named Main
		// Camera, Find returns null and the chain throws.
		navButtonsCanvas = Instantiate(Resources.Load("EpicBasicButtonCanvas")) as GameObject;

		//Set Event Camera for Button Canvas
		navButtonsCanvas.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").gameObject.GetComponent<Camera>();


		//Refernce to the Screen Fader Object
		screenFader = GameObject.Find("ScreenFader").gameObject;

		// The cross-promotion button gets its click handler, starts hidden, and is handed to
		// AdvertisementsManager.SetCrossPromoButton.
		crossPromoButton = GameObject.Find("CrossPromoButton").gameObject;
 		crossPromoButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
				AdvertisementsManager.instance.OnButton_ShowCrossPromotionAd();});
		crossPromoButton.SetActive(false);
		AdvertisementsManager.instance.SetCrossPromoButton (crossPromoButton.GetComponent<Button> ());

		// Runs after the character's AudioSource is available, and before any animation button can
		// fire.
		AnimationHandler._instance.findRefForAnimationButtonsInBathroom();
		AnimationHandler._instance.audioPlayingSource = myCharacter.GetComponent<AudioSource>();
		//======================================
		btnMainroom = navButtonsCanvas.transform.Find("RoomButtons").gameObject.transform.Find("Button - Main").gameObject;
		btnMainroom.GetComponent<Button>().onClick.AddListener(() => {loadMainRoom();});

		btnBathroom = navButtonsCanvas.transform.Find("RoomButtons").gameObject.transform.Find("Button - Bathroom").gameObject;
		btnBathroom.GetComponent<Button>().onClick.AddListener(() => {loadBathRoom();});

		btnBedroom = navButtonsCanvas.transform.Find("RoomButtons").gameObject.transform.Find("Button - Bedroom").gameObject;
		btnBedroom.GetComponent<Button>().onClick.AddListener(() => {loadBedRoom();});

		btnGym = navButtonsCanvas.transform.Find("RoomButtons").gameObject.transform.Find("Button - Gym").gameObject;
		// The gym and playground buttons each carry a Lock Indicator child. Start hides it later
		// if the matching PlayerPrefs key exists.
		gymLock = btnGym.transform.Find("Lock Indicator").gameObject;
		btnGym.GetComponent<Button>().onClick.AddListener(() => {loadGym();});

		btnPlayroom = navButtonsCanvas.transform.Find("RoomButtons").gameObject.transform.Find("Button - Playground").gameObject;
		playGroundLock = btnPlayroom.transform.Find("Lock Indicator").gameObject;
		btnPlayroom.GetComponent<Button>().onClick.AddListener(() => {loadPlayRoom();});

		btnBack = navButtonsCanvas.transform.Find("BackButton").gameObject.transform.Find("Button - Back").gameObject;
		btnBack.GetComponent<Button>().onClick.AddListener(() => {Back(); });

		btnCoins = navButtonsCanvas.transform.Find("OtherButtons").gameObject.transform.Find("Button - Coins").gameObject;
		btnCoins.GetComponent<Button>().onClick.AddListener(() => {showCoinsPanel();});

		btnMiniGames = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - MiniGames").gameObject;
		btnMiniGames.GetComponent<Button>().onClick.AddListener(() => {showMiniGames();});


		// Dance and Fart are wired unconditionally, so these two buttons must exist in the canvas
		// for every scene.
		btnAnimationOne = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation 1").gameObject;
		btnAnimationOne.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.Dance();});

		btnAnimationTwo = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation 2").gameObject;
		btnAnimationTwo.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.Fart();});

		//=======================================
		//======================================
		if(DoIHaveDrums){
		btnAnimationDrums = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Drums").gameObject;
		animationDrumsLock = btnAnimationDrums.transform.Find("Lock Indicator").gameObject;
		btnAnimationDrums.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayDrums();});
		}

		if(DoIHaveSynthesizer){
		btnAnimationSynthesizer = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Synthesizer").gameObject;
		animationSynthesizerLock = btnAnimationSynthesizer.transform.Find("Lock Indicator").gameObject;
		btnAnimationSynthesizer.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlaySynthesizer();});
		}

		if(DoIHaveViolin){
		btnAnimationViolin = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Violin").gameObject;
		animationViolinLock = btnAnimationViolin.transform.Find("Lock Indicator").gameObject;
		btnAnimationViolin.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayViolin();});
		}

		if(DoIHaveGuitar){
		btnAnimationGuitar = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Guitar").gameObject;
		animationGuitarLock = btnAnimationGuitar.transform.Find("Lock Indicator").gameObject;
		btnAnimationGuitar.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayGuitar();});
		}

		if(DoIHaveTrumpet){
		btnAnimationTrumpet = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Trumpet").gameObject;
		animationTrumpetLock = btnAnimationTrumpet.transform.Find("Lock Indicator").gameObject;
		btnAnimationTrumpet.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayTrumpet();});
		}

		if(DoIHaveWhistle){
		btnAnimationWhistle = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Whistle").gameObject;
		animationWhistleLock = btnAnimationWhistle.transform.Find("Lock Indicator").gameObject;
		btnAnimationWhistle.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayWhistle();});
		}

		if(DoIHaveHarp){
		btnAnimationHarp = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Harp").gameObject;
		animationHarpLock = btnAnimationHarp.transform.Find("Lock Indicator").gameObject;
		btnAnimationHarp.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayHarp();});
		}

		if(DoIHavePiano){
		btnAnimationPiano = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Piano").gameObject;
		animationPianoLock = btnAnimationPiano.transform.Find("Lock Indicator").gameObject;
		btnAnimationPiano.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayPiano();});
		}

		if(DoIHaveSaxophone){
		btnAnimationSaxophone = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Saxophone").gameObject;
		animationSaxophoneLock = btnAnimationSaxophone.transform.Find("Lock Indicator").gameObject;
		btnAnimationSaxophone.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlaySaxophone();});
		}

		if(DoIHaveXylophone){
		btnAnimationXylophone = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Xylophone").gameObject;
		animationXylophoneLock = btnAnimationXylophone.transform.Find("Lock Indicator").gameObject;
		btnAnimationXylophone.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayXylophone();});
		}

		if(DoIHaveMixer){
		btnAnimationMixer = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Mixer").gameObject;
		animationMixerLock = btnAnimationMixer.transform.Find("Lock Indicator").gameObject;
		btnAnimationMixer.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayMixer();});
		}

		if(DoIHaveFlute){
		btnAnimationFlute = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Flute").gameObject;
		animationFluteLock = btnAnimationFlute.transform.Find("Lock Indicator").gameObject;
		btnAnimationFlute.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayFlute();});
		}

		if(DoIHaveBalaphone){
		btnAnimationBalaphone = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Balaphone").gameObject;
		animationBalaphoneLock = btnAnimationBalaphone.transform.Find("Lock Indicator").gameObject;
		btnAnimationBalaphone.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.PlayBalaphone();});
		}

		if(DoISing){
		btnAnimationSing = navButtonsCanvas.transform.Find("Charachter Animations").gameObject.transform.Find("Button - Animation Sing").gameObject;
		animationSingLock = btnAnimationSing.transform.Find("Lock Indicator").gameObject;
		btnAnimationSing.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.Sing();});
		}


		// Found unconditionally, so every scene needs the Money/CoinsNumber path in the canvas.
		moneyText = navButtonsCanvas.transform.Find("Money").gameObject.transform.Find("CoinsNumber").gameObject;
		//=========================================
		if(PlayerPrefs.HasKey(Scenes.GYM_ROOM)){
			gymLock.SetActive(false);
		}

		if(PlayerPrefs.HasKey(Scenes.PLAYGROUND_ROOM)){
			playGroundLock.SetActive(false);
		}

		// The flag check comes first so that && short-circuits and the null lock field of an
		// absent instrument is never dereferenced.
		if(DoIHaveDrums && PlayerPrefs.HasKey(Constants.ANIMATION_DRUMS)){
			animationDrumsLock.SetActive(false);
		}

		if(DoIHaveSynthesizer && PlayerPrefs.HasKey(Constants.ANIMATION_SYNTHESIZER)){
			animationSynthesizerLock.SetActive(false);
		}

		if(DoIHaveViolin && PlayerPrefs.HasKey(Constants.ANIMATION_VIOLIN)){
			animationViolinLock.SetActive(false);
		}

		if(DoIHaveGuitar && PlayerPrefs.HasKey(Constants.ANIMATION_GUITAR)){
			animationGuitarLock.SetActive(false);
		}

		if(DoIHaveTrumpet && PlayerPrefs.HasKey(Constants.ANIMATION_TRUMPET)){
			animationTrumpetLock.SetActive(false);
		}

		if(DoIHaveWhistle && PlayerPrefs.HasKey(Constants.ANIMATION_WHISTLE)){
			animationWhistleLock.SetActive(false);
		}

		if(DoIHaveHarp && PlayerPrefs.HasKey(Constants.ANIMATION_HARP)){
			animationHarpLock.SetActive(false);
		}

		if(DoIHavePiano && PlayerPrefs.HasKey(Constants.ANIMATION_PIANO)){
			animationPianoLock.SetActive(false);
		}

		if(DoIHaveSaxophone && PlayerPrefs.HasKey(Constants.ANIMATION_SAXOPHONE)){
			animationSaxophoneLock.SetActive(false);
		}

		if(DoIHaveXylophone && PlayerPrefs.HasKey(Constants.ANIMATION_XYLOPHONE)){
			animationXylophoneLock.SetActive(false);
		}

		if(DoIHaveMixer && PlayerPrefs.HasKey(Constants.ANIMATION_MIXER)){
			animationMixerLock.SetActive(false);
		}

		if(DoIHaveBalaphone && PlayerPrefs.HasKey(Constants.ANIMATION_BALAPHONE)){
			animationBalaphoneLock.SetActive(false);
		}

		if(DoISing && PlayerPrefs.HasKey(Constants.ANIMATION_SING)){
			animationSingLock.SetActive(false);
		}

		if(DoIHaveFlute  && PlayerPrefs.HasKey(Constants.ANIMATION_FLUTE)){
			animationFluteLock.SetActive(false);
		}

		// With no MyCoins key yet, the label shows 0. Otherwise it shows the stored integer, for
		// example 700 after spending 300 of 1000.
		if(PlayerPrefs.HasKey("MyCoins")){
			moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
		}else{
			moneyText.GetComponent<Text>().text = "0";
		}
		//=========================================


		if(Application.loadedLevelName == Scenes.BATH_ROOM){

			btnBathroom.GetComponent<Image>().sprite = spriteBathroomAlt;

		}else if(Application.loadedLevelName == Scenes.BED_ROOM){ 

			// The bed room hides Dance, Fart and every flagged instrument or sing button. Each
			// flag guard mirrors the one that created the button earlier in Start.
			btnAnimationOne.gameObject.SetActive(false);
			btnAnimationTwo.gameObject.SetActive(false);
			if(DoIHaveDrums)
			btnAnimationDrums.gameObject.SetActive(false);
			if(DoIHaveViolin)
			btnAnimationViolin.gameObject.SetActive(false);
			if(DoIHaveSynthesizer)
			btnAnimationSynthesizer.gameObject.SetActive(false);
			if(DoIHaveGuitar)
			btnAnimationGuitar.gameObject.SetActive(false);
			if(DoIHaveTrumpet)
			btnAnimationTrumpet.gameObject.SetActive(false);
			if(DoIHaveWhistle)
			btnAnimationWhistle.gameObject.SetActive(false);
			if(DoIHaveHarp)
			btnAnimationHarp.gameObject.SetActive(false);
			if(DoIHavePiano)
			btnAnimationPiano.gameObject.SetActive(false);
			if(DoIHaveSaxophone)
			btnAnimationSaxophone.gameObject.SetActive(false);
			if(DoIHaveXylophone)
			btnAnimationXylophone.gameObject.SetActive(false);
			if(DoIHaveMixer)
			btnAnimationMixer.gameObject.SetActive(false);
			if(DoIHaveBalaphone)
			btnAnimationBalaphone.gameObject.SetActive(false);
			if(DoIHaveFlute)
			btnAnimationFlute.gameObject.SetActive(false);
			if(DoISing)
			btnAnimationSing.gameObject.SetActive(false);

			// These bed, background and clock references feed ChangeLightSprites. They are
			// searched across the whole scene, not under the navigation canvas.
			bedBackground = GameObject.Find("BackgroundCanvas").transform.Find("Background").gameObject;
			bedBack = GameObject.Find("BackgroundCanvas").transform.Find("Bed").transform.Find("BedTop").gameObject;
			bedClock = GameObject.Find("Clock").gameObject;
			bedFront = GameObject.Find("BedBottomCanvas").transform.Find("BedBottom").gameObject;

			// The light toggle exists only in the bed room's RoomSpecificCanvas, so LightOnOff is
			// wired here and nowhere else.
			btnLightOnOff = GameObject.Find("RoomSpecificCanvas").transform.Find("Button - LightToggleButton").gameObject;
			btnLightOnOff.GetComponent<Button>().onClick.AddListener(() => {LightOnOff();});

			// The camera's AudioSource plays only when the Sound preference equals 1. A missing
			// key reads as 0 and stays silent.
			if(PlayerPrefs.GetInt("Sound") == 1){
				Camera.main.GetComponent<AudioSource>().Play();
			}
			btnBedroom.GetComponent<Image>().sprite = spriteBedroomAlt;

		}else if(Application.loadedLevelName == Scenes.MAIN_ROOM){

			btnMainroom.GetComponent<Image>().sprite = spriteMainroomAlt;

		}else if(Application.loadedLevelName == Scenes.PLAYGROUND_ROOM){

			// Jump is a scene object found by global name, not a canvas child. Its lock follows
			// the same HasKey rule as the other items.
			btnAnimationJump = GameObject.Find("Button - Jump");
			animationJumpLock = btnAnimationJump.transform.Find("Lock Indicator").gameObject;
			btnAnimationJump.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.Trampoline();});

			if(PlayerPrefs.HasKey(Constants.ANIMATION_JUMP)){
				animationJumpLock.SetActive(false);
			}

			btnPlayroom.GetComponent<Image>().sprite = spritePlayroomAlt;

		}else if(Application.loadedLevelName == Scenes.GYM_ROOM){

			// Walk and Run are found by global name in the gym scene. Each unlocks on its own
			// PlayerPrefs key.
			btnAnimationWalk = GameObject.Find("Button - WalkOn");
			animationWalkLock = btnAnimationWalk.transform.Find("Lock Indicator").gameObject;
			btnAnimationWalk.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.WalkOn();});

			if(PlayerPrefs.HasKey(Constants.ANIMATION_WALK)){
				animationWalkLock.SetActive(false);
			}

			btnAnimationRun = GameObject.Find("Button - RunOn");
			animationRunLock = btnAnimationRun.transform.Find("Lock Indicator").gameObject;
			btnAnimationRun.GetComponent<Button>().onClick.AddListener(() => {AnimationHandler._instance.RunOn();});

			if(PlayerPrefs.HasKey(Constants.ANIMATION_RUN)){
				animationRunLock.SetActive(false);
			}

			btnGym.GetComponent<Image>().sprite = spriteGymAlt;

		}
	}



	/// <summary>
	/// Escape is also how Unity reports the Android back button. It calls Back only when neither
	/// the popup nor the coins panel is open.
	/// </summary>
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!PopupPanel.isPopupPanelActive && !CoinsPanel.isCoinsPanelActive){
				Back();
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke from LightOnOff about 3.6 seconds after the stretching
	/// animation starts, so renaming it breaks that call. It stops the stretch sound, plays Idle,
	/// and moves the character to its awake-in-bed position and rotation from DetectActions.
	/// </summary>
	void ssstretch(){
		AnimationHandler._instance.GetComponent<AudioSource>().Stop();
		AnimationHandler._instance.myCharacter.GetComponent<Animation>().Play("Idle");
		AnimationHandler._instance.myCharacter.transform.position = AnimationHandler._instance.myCharacter.GetComponent<DetectActions>().myPosAwakeInBed;
		AnimationHandler._instance.myCharacter.transform.localEulerAngles = AnimationHandler._instance.myCharacter.GetComponent<DetectActions>().myRotAwakeInBed;
	}

	/// <summary>
	/// Toggles the bed room light and the sleep state together. It must only run where
	/// bedBackground, bedBack, bedFront and btnLightOnOff were found in Start.
	/// </summary>
	public void LightOnOff(){
		// Only an intensity of exactly 0 counts as off. Any other value, including one left in the
		// Inspector, takes the turn-on path.
		if(roomLight.GetComponent<Light>().intensity == 0){
			//turning lights ON
			roomLight.GetComponent<Light>().intensity = 0.5f;
			AnimationHandler._instance.turnOffBlinkingStars();
			// The wake-up sequence runs only if the character is currently playing Sleep. Turning
			// on the light while it is awake just changes the light and energy state.
			if(AnimationHandler._instance.myCharacter.GetComponent<Animation>().IsPlaying("Sleep")){
				AnimationHandler._instance.myCharacter.GetComponent<Animation>().Play("Stretching");
				AnimationHandler._instance.sleepParticles.Stop();
				AnimationHandler._instance.sleepParticles.gameObject.SetActive(false);
				AnimationHandler._instance.GetComponent<AudioSource>().Stop();
				if(PlayerPrefs.GetInt("Sound") == 1){
					AnimationHandler._instance.GetComponent<AudioSource>().clip = InGameSoundManager._instance.stretching;
					AnimationHandler._instance.GetComponent<AudioSource>().Play();
				}
				// The 3.6 second delay gives the Stretching animation and sound time to play
				// before ssstretch resets the character to idle.
				Invoke("ssstretch", 3.6f);
			}
			// Both on-paths stop the energy charger and cancel any pending sleep invoke in
			// DetectActions, even if the character was not asleep.
			SleepEnergy.instance.DeactivateEnergyCharger();
			AnimationHandler._instance.myCharacter.GetComponent<DetectActions>().CancelSleepInvoke();
		} else {
			//turning lights OFF
			roomLight.GetComponent<Light>().intensity = 0;
			// Turning off puts the character to sleep, starts the blinking stars, and turns the
			// energy charger on. This mirrors the on-branch in reverse.
			AnimationHandler._instance.myCharacter.GetComponent<DetectActions>().MakeItSleep();
			AnimationHandler._instance.turnOnBlinkingStars();
			SleepEnergy.instance.ActivateEnergyCharger();
		}
		// Called after the intensity change, so the sprites follow the new state.
		ChangeLightSprites();
	}

	/// <summary>
	/// Uses a 0.2 threshold rather than the exact 0 in LightOnOff. Intensity 0 dims; the on value
	/// 0.5 restores full colour.
	/// </summary>
	public void ChangeLightSprites(){
		if(roomLight.GetComponent<Light>().intensity < 0.2f){
			//Turning Lights OFF
			bedBackground.GetComponent<RawImage>().color = new Color (112.0f/255.0f, 112.0f/255.0f, 112.0f/255.0f, 255.0f/255.0f);  
			bedBack.GetComponent<Image>().color = new Color (112.0f/255.0f, 112.0f/255.0f, 112.0f/255.0f, 255.0f/255.0f);
			bedFront.GetComponent<Image>().color = new Color (112.0f/255.0f, 112.0f/255.0f, 112.0f/255.0f, 255.0f/255.0f);
			btnLightOnOff.GetComponent<Image>().overrideSprite = spriteLightOn;

		} else {
			//Turning Lights ON
			bedBackground.GetComponent<RawImage>().color = new Color (255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);  
			bedBack.GetComponent<Image>().color = new Color (255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
			bedFront.GetComponent<Image>().color = new Color (255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
			btnLightOnOff.GetComponent<Image>().overrideSprite = spriteLightOff;

		}
	}

	/// <summary>
	/// Records the current scene both statically and in PlayerPrefs, so the mini-games scene can
	/// return to it, and marks that an ad may be shown.
	/// </summary>
	public void showMiniGames(){
		previousLoadedLevel = Application.loadedLevelName;
		AdvertisementsManager.instance.isAdsTime = true;
		Application.LoadLevel(Scenes.MINI_GAMES_SCENE);
		// The PlayerPrefs write and Save still run in this same call after LoadLevel has been
		// requested.
		PlayerPrefs.SetString(Scenes.PREVIOUS_LOADED_LEVEL, previousLoadedLevel);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Unlike showMiniGames, this keeps the scene only in the static field, not in PlayerPrefs.
	/// </summary>
	public void showCoinsPanel(){
		previousLoadedLevel = Application.loadedLevelName;
		Application.LoadLevel(Scenes.FREE_COINS_SCENE);
	}

	/// <summary>
	/// Every call instantiates a new PopupCanvas. okCancelTrue picks the OK/Cancel group (used for
	/// purchase questions) or the single OK group (used for results); the other group is left as
	/// the prefab has it.
	/// </summary>
	public void showPopup(string myText, bool okCancelTrue){
		popupPanel = (Instantiate(Resources.Load("PopupCanvas")) as GameObject).transform.Find("PopupPanel").gameObject;
		PopupPanel popup = popupPanel.GetComponent<PopupPanel>();
		if(okCancelTrue){
			popup.okCancelGroup.SetActive(true);
		}else{
			popup.okGroup.SetActive(true);
		}
		popup.labelText.text = myText;
	}


	/// <summary>
	/// Charges for whichever item roomClicked names, then stores its unlock key, hides its lock,
	/// shows a result popup and refreshes the label. If roomClicked matches no branch, nothing
	/// happens. The item's lock field must have been set in Start, or the unlock step fails.
	/// </summary>
	public void BuyRoom(){
		if(roomClicked == Scenes.GYM_ROOM){
			// GetInt returns 0 when MyCoins is missing, so a new player can never afford anything.
			// With 1000 coins and gymCost 1000, the check passes and the balance becomes 0.
			if(PlayerPrefs.GetInt("MyCoins") >= gymCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - gymCost);
				// The gym and playground store fixed keys here, while the animation branches store
				// their Constants key.
				PlayerPrefs.SetInt("Gym", 1);
				showPopup("Room Purchased Successfully..!", false);
				gymLock.SetActive(false);
				// The key always exists right after SetInt, so the label takes the first branch
				// and shows the new balance.
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy the room!", false);
			}
		}else if(roomClicked == Scenes.PLAYGROUND_ROOM){
			if(PlayerPrefs.GetInt("MyCoins") >= playgroundCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - playgroundCost);
				PlayerPrefs.SetInt("PlayGround", 1);
				showPopup("Room Purchased Successfully..!", false);
				playGroundLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy the room!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_DRUMS){
			if(PlayerPrefs.GetInt("MyCoins") >= animationDrumsCost){
				Debug.Log(animationDrumsCost);
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationDrumsCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_DRUMS, 1);
				showPopup("Drums Purchased Successfully..!", false);
				animationDrumsLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy the Drums!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_SYNTHESIZER){
			if(PlayerPrefs.GetInt("MyCoins") >= animationSynthesizerCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationSynthesizerCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_SYNTHESIZER, 1);
				showPopup("Synthesizer Purchased Successfully..!", false);
				animationSynthesizerLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy the Synthesizer!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_VIOLIN){
			if(PlayerPrefs.GetInt("MyCoins") >= animationViolinCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationViolinCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_VIOLIN, 1);
				showPopup("Violin Purchased Successfully..!", false);
				animationViolinLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy the Violin!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_GUITAR){
			if(PlayerPrefs.GetInt("MyCoins") >= animationGuitarCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationGuitarCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_GUITAR, 1);
				showPopup("Guitar Purchased Successfully..!", false);
				animationGuitarLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy the Guitar!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_TRUMPET){
				if(PlayerPrefs.GetInt("MyCoins") >= animationTrumpetCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationTrumpetCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_TRUMPET, 1);
				showPopup("Trumpet Purchased Successfully..!", false);
					animationTrumpetLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
						moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
						moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Trumpet!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_WHISTLE){
				if(PlayerPrefs.GetInt("MyCoins") >= animationWhistleCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationWhistleCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_WHISTLE, 1);
				showPopup("Whistle Purchased Successfully..!", false);
					animationWhistleLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
						moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
						moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Whistle!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_HARP){
				if(PlayerPrefs.GetInt("MyCoins") >= animationHarpCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationHarpCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_HARP, 1);
				showPopup("Harp Purchased Successfully..!", false);
					animationHarpLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
						moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
						moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Harp!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_SAXOPHONE){
				if(PlayerPrefs.GetInt("MyCoins") >= animationSaxophoneCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationSaxophoneCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_SAXOPHONE, 1);
				showPopup("Saxophone Purchased Successfully..!", false);
					animationSaxophoneLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
						moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
						moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Saxophone!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_PIANO){
				if(PlayerPrefs.GetInt("MyCoins") >= animationPianoCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationPianoCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_PIANO, 1);
				showPopup("Piano Purchased Successfully..!", false);
					animationPianoLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
						moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
						moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Piano!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_XYLOPHONE){
				if(PlayerPrefs.GetInt("MyCoins") >= animationXylophoneCost){
					PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationXylophoneCost);
					PlayerPrefs.SetInt(Constants.ANIMATION_XYLOPHONE, 1);
					showPopup("Xylophone Purchased Successfully..!", false);
					animationXylophoneLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
						moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
						moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Xylophone!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_MIXER){
			if(PlayerPrefs.GetInt("MyCoins") >= animationMixerCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationMixerCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_MIXER, 1);
				showPopup("Mixer Purchased Successfully..!", false);
				animationMixerLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy the Mixer!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_BALAPHONE){
				if(PlayerPrefs.GetInt("MyCoins") >= animationBalaphoneCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationBalaphoneCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_BALAPHONE, 1);
				showPopup("Balaphone Purchased Successfully..!", false);
					animationBalaphoneLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
						moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
						moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Balaphone!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_SING){
				if(PlayerPrefs.GetInt("MyCoins") >= animationSingCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationSingCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_SING, 1);
				showPopup("Singing Purchased Successfully..!", false);
					animationSingLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
						moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
						moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Singing!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_FLUTE){
			if(PlayerPrefs.GetInt("MyCoins") >= animationFluteCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationFluteCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_FLUTE, 1);
				showPopup("Flute Purchased Successfully..!", false);
					animationFluteLock.SetActive(false);
					if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
					}else{
					moneyText.GetComponent<Text>().text = "0";
					}
			}else{
				showPopup("You do not have enough coins to buy the Flute!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_JUMP){
			if(PlayerPrefs.GetInt("MyCoins") >= animationJumpCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationJumpCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_JUMP, 1);
				showPopup("Jumping Purchased Successfully..!", false);
				animationJumpLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy Jumping!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_WALK){
			if(PlayerPrefs.GetInt("MyCoins") >= animationWalkCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationWalkCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_WALK, 1);
				showPopup("Walking Purchased Successfully..!", false);
				animationWalkLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy Walking!", false);
			}
		}else if(roomClicked == Constants.ANIMATION_RUN){
			if(PlayerPrefs.GetInt("MyCoins") >= animationRunCost){
				PlayerPrefs.SetInt("MyCoins", PlayerPrefs.GetInt("MyCoins") - animationRunCost);
				PlayerPrefs.SetInt(Constants.ANIMATION_RUN, 1);
				showPopup("Running Purchased Successfully..!", false);
				animationRunLock.SetActive(false);
				if(PlayerPrefs.HasKey("MyCoins")){
					moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
				}else{
					moneyText.GetComponent<Text>().text = "0";
				}
			}else{
				showPopup("You do not have enough coins to buy Running!", false);
			}
		}
	}

	/// <summary>
	/// Each load method ignores clicks while a popup or the coins panel is open. The fade coroutine
	/// runs on this object, and suspendActions is cleared before leaving.
	/// </summary>
	public void loadMainRoom(){
		if(!PopupPanel.isPopupPanelActive && !CoinsPanel.isCoinsPanelActive){
			StartCoroutine (screenFader.GetComponent<ScreenFader>().FadeToNewScene(Scenes.MAIN_ROOM));
			AnimationHandler._instance.suspendActions = false;
		}
	}

	public void loadBathRoom(){
		if(!PopupPanel.isPopupPanelActive && !CoinsPanel.isCoinsPanelActive){
			StartCoroutine (screenFader.GetComponent<ScreenFader>().FadeToNewScene(Scenes.BATH_ROOM));
			AnimationHandler._instance.suspendActions = false;
		}
	}

	public void loadBedRoom(){
		if(!PopupPanel.isPopupPanelActive && !CoinsPanel.isCoinsPanelActive){
			StartCoroutine (screenFader.GetComponent<ScreenFader>().FadeToNewScene(Scenes.BED_ROOM));
			AnimationHandler._instance.suspendActions = false;
		}
	}

	/// <summary>
	/// If the gym key exists, it loads like the free rooms. Otherwise it asks to buy and stores
	/// GYM_ROOM in roomClicked, so BuyRoom knows which price and lock to use.
	/// </summary>
	public void loadGym(){
		if(!PopupPanel.isPopupPanelActive && !CoinsPanel.isCoinsPanelActive){
			if(PlayerPrefs.HasKey(Scenes.GYM_ROOM)){
				StartCoroutine (screenFader.GetComponent<ScreenFader>().FadeToNewScene(Scenes.GYM_ROOM));
				AnimationHandler._instance.suspendActions = false;
			}else{
				showPopup("Do you want to buy the Gym for " + gymCost + " coins?", true);
				roomClicked = Scenes.GYM_ROOM;
			}
		}
	}

	/// <summary>
	/// Same flow as loadGym, keyed on PLAYGROUND_ROOM and playgroundCost.
	/// </summary>
	public void loadPlayRoom(){
		if(!PopupPanel.isPopupPanelActive && !CoinsPanel.isCoinsPanelActive){
			if(PlayerPrefs.HasKey(Scenes.PLAYGROUND_ROOM)){
				StartCoroutine (screenFader.GetComponent<ScreenFader>().FadeToNewScene(Scenes.PLAYGROUND_ROOM));
				AnimationHandler._instance.suspendActions = false;
			}else{
				showPopup("Do you want to buy the Playground room for " + playgroundCost + " coins?", true);
				roomClicked = Scenes.PLAYGROUND_ROOM;
			}
		}
	}

	/// <summary>
	/// Loops the snoring clip on this object's own AudioSource, but only when the Sound preference
	/// equals 1.
	/// </summary>
	void SnoreSound(){
		if(PlayerPrefs.GetInt("Sound") == 1){
			GetComponent<AudioSource>().clip = InGameSoundManager._instance.snoring;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Returns straight to MainScene without the screen fade. It is blocked while a popup or the
	/// coins panel is open, matching the Escape handling in Update.
	/// </summary>
	public void Back(){
		if(!PopupPanel.isPopupPanelActive && !CoinsPanel.isCoinsPanelActive){
			Application.LoadLevel("MainScene");
		}
	}

	/// <summary>
	/// Rewrites the label from MyCoins. A missing key reads as 0, so the result matches the HasKey
	/// checks used elsewhere.
	/// </summary>
	public void RefreshCoins(){
		moneyText.GetComponent<Text>().text = "" + PlayerPrefs.GetInt("MyCoins");
	}
}
