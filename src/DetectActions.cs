using UnityEngine;

/// <summary>
/// On the character: puts it to sleep a short while after the bedroom light goes off, and keeps
/// its awake-in-bed pose for the wake-up.
/// </summary>
public class DetectActions : MonoBehaviour {

	public Vector3 myPosAwakeInBed;
	public Vector3 myRotAwakeInBed;
	public float sleepDelay = 2f;

	public void MakeItSleep(){
		Invoke("Sleep", sleepDelay);
	}

	public void CancelSleepInvoke(){
		CancelInvoke("Sleep");
	}

	void Sleep(){
		GetComponent<Animation>().Play("Sleep");
		AnimationHandler._instance.sleepParticles.gameObject.SetActive(true);
		AnimationHandler._instance.sleepParticles.Play();
		if(PlayerPrefs.GetInt("Sound") == 1){
			AudioSource source = AnimationHandler._instance.GetComponent<AudioSource>();
			source.clip = InGameSoundManager._instance.snoring;
			source.loop = true;
			source.Play();
		}
	}
}
