using AdNetwork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance kept across scenes. It shows the room's cross-promotion button once the ad
/// network has a cross-promotion ready, and an interstitial on the frame after isAdsTime is set.
/// </summary>
public class AdvertisementsManager : MonoBehaviour {

	public static AdvertisementsManager instance;

	public bool isAdsTime;
	Button crossPromoButton;

	void Awake(){
		if(instance == null){
			instance = this;
			DontDestroyOnLoad(gameObject);
		}else{
			Destroy(gameObject);
		}
	}

	void Update(){
		if(crossPromoButton != null && Ads.crossPromotionReady){
			crossPromoButton.gameObject.SetActive(true);
		}
		if(isAdsTime){
			isAdsTime = false;
			Ads.ShowInterstitial();
		}
	}

	public void SetCrossPromoButton(Button button){
		crossPromoButton = button;
	}

	public void OnButton_ShowCrossPromotionAd(){
		Ads.ShowCrossPromotion();
	}
}
