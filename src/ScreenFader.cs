using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen Image that covers a scene change: FadeToNewScene darkens it frame by frame, then
/// loads the scene.
/// </summary>
public class ScreenFader : MonoBehaviour {

	public float fadeTime = 0.5f;

	public IEnumerator FadeToNewScene(string scene){
		Image image = GetComponent<Image>();
		for(float faded = 0; faded < fadeTime; faded += Time.deltaTime){
			image.color = new Color(0, 0, 0, faded / fadeTime);
			yield return null;
		}
		image.color = new Color(0, 0, 0, 1);
		Application.LoadLevel(scene);
	}
}
