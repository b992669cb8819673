using System;
using System.Globalization;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side of the example: loads a room, then runs commands (click NAME, back,
/// wait SECONDS, show), each followed by one frame of 1/30 s.
/// </summary>
public class Player {

	const float FrameTime = 1f / 30f;

	public Player(string scene){
		RoomScenes.Register();
		Application.LoadLevel(scene);
		Host.RunFrame(FrameTime);
		Host.RunFrame(FrameTime);
	}

	public string Do(string command){
		// Splits into at most two parts, so "click Button - Jump" gives the command "click" and
		// the argument "Button - Jump" with its spaces kept.
		string[] words = command.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		string output = "";
		switch(words[0]){
			case "click":
				Button button = GameObject.Find(argument)?.GetComponent<Button>();
				if(button == null){
					output = "no button " + argument + "\n";
				}else{
					button.onClick.Invoke();
				}
				break;
			case "back":
				Host.PressKey(KeyCode.Escape);
				break;
			case "wait":
				// For example, wait 0.5 gives Round(15) = 15 frames, then one more at the end of
				// Do. A zero or negative time runs none here, and a missing or non-numeric
				// argument makes double.Parse throw.
				for(int frames = (int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) * 30); frames > 0; frames--){
					Host.RunFrame(FrameTime);
				}
				break;
			case "show":
				StringBuilder screen = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
				foreach(GameObject root in Host.Roots){
					Show(root.transform, "", screen);
				}
				output = screen.ToString();
				break;
			default:
				output = "commands: click NAME, back, wait SECONDS, show\n";
				break;
		}
		Host.RunFrame(FrameTime);
		return output;
	}

	static void Show(Transform transform, string indent, StringBuilder screen){
		GameObject go = transform.gameObject;
		if(!go.activeSelf){
			return;
		}
		screen.Append(indent + go.name);
		Text label = go.GetComponent<Text>();
		Image image = go.GetComponent<Image>();
		Color? color = image?.color ?? go.GetComponent<RawImage>()?.color;
		Light light = go.GetComponent<Light>();
		Animation animation = go.GetComponent<Animation>();
		AudioSource sound = go.GetComponent<AudioSource>();
		if(label != null){
			screen.Append(" text=\"" + label.text + "\"");
		}
		Sprite sprite = image?.overrideSprite ?? image?.sprite;
		if(sprite != null){
			screen.Append(" sprite=" + sprite.name);
		}
		// Alpha is compared but not printed, so the transparent black fader (0,0,0,0) prints
		// color=0,0,0, while opaque white is left out.
		if(color != null && !color.Equals(Color.white)){
			screen.Append(FormattableString.Invariant($" color={Math.Round(color.Value.r * 255)},{Math.Round(color.Value.g * 255)},{Math.Round(color.Value.b * 255)}"));
		}
		if(light != null){
			screen.Append(" intensity=" + light.intensity.ToString(CultureInfo.InvariantCulture));
		}
		if(animation?.playing != null){
			screen.Append(" animation=" + animation.playing);
		}
		if(sound != null && sound.isPlaying){
			screen.Append(" sound=" + sound.clip?.name);
		}
		if(go.GetComponent<ParticleSystem>()?.isPlaying == true){
			screen.Append(" particles=on");
		}
		screen.Append("\n");
		foreach(Transform child in transform){
			Show(child, indent + "  ", screen);
		}
	}
}
