using UnityEngine;

/// <summary>Holds the game's sound clips.</summary>
public class InGameSoundManager : MonoBehaviour {

	public static InGameSoundManager _instance;

	public AudioClip snoring;
	public AudioClip stretching;

	void Awake(){
		_instance = this;
	}
}
