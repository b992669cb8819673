using UnityEngine;

/// <summary>
/// Charges the character's energy, kept in PlayerPrefs "Energy" (0 to 100), while it sleeps:
/// energyStep a second, stopping at 100.
/// </summary>
public class SleepEnergy : MonoBehaviour {

	public static SleepEnergy instance;

	public int energyStep = 5;
	bool charging;
	float sinceLastStep;

	void Awake(){
		instance = this;
	}

	void Update(){
		if(!charging){
			return;
		}
		sinceLastStep += Time.deltaTime;
		if(sinceLastStep >= 1f){
			sinceLastStep -= 1f;
			PlayerPrefs.SetInt("Energy", System.Math.Min(100, PlayerPrefs.GetInt("Energy") + energyStep));
		}
	}

	public void ActivateEnergyCharger(){
		charging = true;
	}

	public void DeactivateEnergyCharger(){
		charging = false;
		sinceLastStep = 0;
	}
}
