using UnityEngine;

/// <summary>
/// Plays the character's actions. RoomUIManager hands it each room's spawned character. An item
/// that is not yet bought asks to buy it instead of playing. In the bedroom it also holds the
/// sleep particles and the blinking stars.
/// </summary>
public class AnimationHandler : MonoBehaviour {

	public static AnimationHandler _instance;

	public GameObject myCharacter;
	public DetectActions myCharacterDetectActions;
	public AudioSource audioPlayingSource;
	// While true, every action ignores the tap.
	public bool suspendActions;

	public ParticleSystem sleepParticles;
	public GameObject blinkingStars;

	GameObject bathroomAnimationButtons;

	void Awake(){
		_instance = this;
	}

	public void findRefForAnimationButtonsInBathroom(){
		if(Application.loadedLevelName == Scenes.BATH_ROOM){
			bathroomAnimationButtons = GameObject.Find("EpicBasicButtonCanvas(Clone)/Charachter Animations");
		}
	}

	public void turnOnBlinkingStars(){
		blinkingStars.SetActive(true);
	}

	public void turnOffBlinkingStars(){
		blinkingStars.SetActive(false);
	}

	public void Dance(){
		PlayOrBuy("Dance", null, 0);
	}

	public void Fart(){
		PlayOrBuy("Fart", null, 0);
	}

	public void PlayDrums(){
		PlayOrBuy("Drums", Constants.ANIMATION_DRUMS, RoomUIManager.instance.animationDrumsCost);
	}

	public void PlaySynthesizer(){
		PlayOrBuy("Synthesizer", Constants.ANIMATION_SYNTHESIZER, RoomUIManager.instance.animationSynthesizerCost);
	}

	public void PlayViolin(){
		PlayOrBuy("Violin", Constants.ANIMATION_VIOLIN, RoomUIManager.instance.animationViolinCost);
	}

	public void PlayGuitar(){
		PlayOrBuy("Guitar", Constants.ANIMATION_GUITAR, RoomUIManager.instance.animationGuitarCost);
	}

	public void PlayTrumpet(){
		PlayOrBuy("Trumpet", Constants.ANIMATION_TRUMPET, RoomUIManager.instance.animationTrumpetCost);
	}

	public void PlayWhistle(){
		PlayOrBuy("Whistle", Constants.ANIMATION_WHISTLE, RoomUIManager.instance.animationWhistleCost);
	}

	public void PlayHarp(){
		PlayOrBuy("Harp", Constants.ANIMATION_HARP, RoomUIManager.instance.animationHarpCost);
	}

	public void PlayPiano(){
		PlayOrBuy("Piano", Constants.ANIMATION_PIANO, RoomUIManager.instance.animationPianoCost);
	}

	public void PlaySaxophone(){
		PlayOrBuy("Saxophone", Constants.ANIMATION_SAXOPHONE, RoomUIManager.instance.animationSaxophoneCost);
	}

	public void PlayXylophone(){
		PlayOrBuy("Xylophone", Constants.ANIMATION_XYLOPHONE, RoomUIManager.instance.animationXylophoneCost);
	}

	public void PlayMixer(){
		PlayOrBuy("Mixer", Constants.ANIMATION_MIXER, RoomUIManager.instance.animationMixerCost);
	}

	public void PlayBalaphone(){
		PlayOrBuy("Balaphone", Constants.ANIMATION_BALAPHONE, RoomUIManager.instance.animationBalaphoneCost);
	}

	public void PlayFlute(){
		PlayOrBuy("Flute", Constants.ANIMATION_FLUTE, RoomUIManager.instance.animationFluteCost);
	}

	public void Sing(){
		PlayOrBuy("Singing", Constants.ANIMATION_SING, RoomUIManager.instance.animationSingCost);
	}

	public void Trampoline(){
		PlayOrBuy("Jumping", Constants.ANIMATION_JUMP, RoomUIManager.instance.animationJumpCost);
	}

	public void WalkOn(){
		PlayOrBuy("Walking", Constants.ANIMATION_WALK, RoomUIManager.instance.animationWalkCost);
	}

	public void RunOn(){
		PlayOrBuy("Running", Constants.ANIMATION_RUN, RoomUIManager.instance.animationRunCost);
	}

	/// <summary>
	/// Plays the clip, named as the item is in BuyRoom's messages, when the item needs no key or
	/// its key is stored; else asks to buy the item, the way loadGym asks for the gym.
	/// </summary>
	void PlayOrBuy(string item, string key, int cost){
		if(suspendActions){
			return;
		}
		if(key == null || PlayerPrefs.HasKey(key)){
			myCharacter.GetComponent<Animation>().Play(item);
		}else{
			RoomUIManager.instance.showPopup("Do you want to buy the " + item + " for " + cost + " coins?", true);
			RoomUIManager.instance.roomClicked = key;
		}
	}
}
