// Stand-in for the game's room scenes, which are not written: it builds, for each room, the
// objects that the code finds by name and the inspector values (DoIHave flags all true,
// placeholder sprites and blank clips named after their fields, the bedroom light at 0.5).
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class RoomScenes {

	public static void Register(){
		foreach(string room in new[]{Scenes.MAIN_ROOM, Scenes.BATH_ROOM, Scenes.BED_ROOM, Scenes.GYM_ROOM, Scenes.PLAYGROUND_ROOM}){
			// A foreach variable is new on each pass, so every lambda builds its own room. The
			// host calls it at the end of the frame that loads that scene.
			Host.RegisterScene(room, () => Build(room));
		}
	}

	/// <summary>
	/// Objects made here are in the scene and active, so each component gets Awake and OnEnable as
	/// it is added; Awake therefore sees none of the values set later by Inspector or the
	/// assignments below.
	/// </summary>
	static void Build(string room){
		Add("Main Camera", typeof(Camera), typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip{name = "music"};
		Add("ScreenFader", typeof(ScreenFader), typeof(Image)).GetComponent<Image>().color = new Color(0, 0, 0, 0);
		Add("CrossPromoButton", typeof(Button));
		Add("AdvertisementsManager", typeof(AdvertisementsManager));
		AnimationHandler handler = Add("AnimationHandler", typeof(AnimationHandler), typeof(AudioSource)).GetComponent<AnimationHandler>();
		Inspector(Add("InGameSoundManager", typeof(InGameSoundManager)).GetComponent<InGameSoundManager>());
		Add("SleepEnergy", typeof(SleepEnergy));
		RoomUIManager manager = Add("RoomUIManager", typeof(RoomUIManager), typeof(AudioSource)).GetComponent<RoomUIManager>();
		Inspector(manager);
		if(room == Scenes.BED_ROOM){
			Add("BackgroundCanvas/Background", typeof(RawImage));
			Add("BackgroundCanvas/Bed/BedTop", typeof(Image));
			Add("Clock");
			Add("BedBottomCanvas/BedBottom", typeof(Image));
			Add("RoomSpecificCanvas/Button - LightToggleButton", typeof(Button), typeof(Image));
			manager.roomLight = Add("Room Light", typeof(Light));
			manager.roomLight.GetComponent<Light>().intensity = 0.5f;
			handler.sleepParticles = Add("SleepParticles", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			// Turned off after creation so that GameObject.Find and show skip them. A later
			// SetActive(true) sends only OnEnable, since Awake has already run.
			handler.sleepParticles.gameObject.SetActive(false);
			handler.blinkingStars = Add("BlinkingStars");
			handler.blinkingStars.SetActive(false);
		}
		// The playground gets one button, the gym two and every other room none. Each button gets
		// a Lock Indicator child.
		foreach(string button in room == Scenes.PLAYGROUND_ROOM ? new[]{"Button - Jump"} : room == Scenes.GYM_ROOM ? new[]{"Button - WalkOn", "Button - RunOn"} : new string[0]){
			Add(button, typeof(Button));
			Add(button + "/Lock Indicator");
		}
	}

	/// <summary>A new object at the path, under its parent (made if missing), with these components.</summary>
	static GameObject Add(string path, params Type[] components){
		int slash = path.LastIndexOf('/');
		GameObject go = new GameObject(path.Substring(slash + 1));
		if(slash > 0){
			// The parent is looked up among active objects and made when absent. For example,
			// "BackgroundCanvas/Bed/BedTop" creates Bed under the BackgroundCanvas made earlier.
			go.transform.parent = (GameObject.Find(path.Substring(0, slash)) ?? Add(path.Substring(0, slash))).transform;
		}
		foreach(Type type in components){
			go.AddComponent(type);
		}
		return go;
	}

	static void Inspector(Component component){
		foreach(FieldInfo field in component.GetType().GetFields()){
			// Only public instance fields are visited. Bools named DoI... become true, and every
			// Sprite or AudioClip field gets a new object named after the field, whatever it held.
			if(field.FieldType == typeof(bool) && field.Name.StartsWith("DoI")){
				field.SetValue(component, true);
			}else if(field.FieldType == typeof(Sprite)){
				field.SetValue(component, new Sprite{name = field.Name});
			}else if(field.FieldType == typeof(AudioClip)){
				field.SetValue(component, new AudioClip{name = field.Name});
			}
		}
	}
}
