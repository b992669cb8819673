// Stand-in for the Unity engine, not Unity's code: PlayerPrefs, Resources, the components and
// values that the game uses, and UnityEngine.UI / UnityEngine.Events. Only the called members.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine.Events;

namespace UnityEngine {

	/// <summary>Kept in PlayerPrefs.txt in the working directory, one key=value a line.</summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if(prefs == null){
					prefs = new Dictionary<string, string>();
					foreach(string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0]){
						int equals = line.IndexOf('=');
						if(equals > 0){
							prefs[line.Substring(0, equals)] = line.Substring(equals + 1);
						}
					}
				}
				return prefs;
			}
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : 0;
		public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";
		public static void SetInt(string key, int value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetString(string key, string value) => Prefs[key] = value;
		public static void DeleteAll() => Prefs.Clear();
		public static void Save() => File.WriteAllLines(FileName, Prefs.Select(pref => pref.Key + "=" + pref.Value));
	}

	public static class Resources {
		/// <summary>
		/// Reads Resources/NAME.prefab beside the program: one object a line, a tab of indent per
		/// level, "Name" or "Name: Type Type", "!" before an inactive one, "#" for a comment. The
		/// objects are not in the scene until they are instantiated.
		/// </summary>
		public static Object Load(string path){
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
			if(!File.Exists(file)){
				return null;
			}
			List<GameObject> levels = new List<GameObject>();
			foreach(string line in File.ReadAllLines(file)){
				string entry = line.TrimStart('\t');
				if(entry.Trim().Length == 0 || entry.StartsWith("#")){
					continue;
				}
				int depth = line.Length - entry.Length;
				string[] parts = entry.Split(':');
				GameObject go = new GameObject(parts[0].TrimStart('!').Trim(), false);
				go.SetActive(!parts[0].StartsWith("!"));
				foreach(string type in parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0]){
					go.AddComponent(ComponentType(type));
				}
				levels.RemoveRange(depth, levels.Count - depth);
				if(depth > 0){
					go.transform.parent = levels[depth - 1].transform;
				}
				levels.Add(go);
			}
			return levels[0];
		}

		static Type ComponentType(string name){
			return AppDomain.CurrentDomain.GetAssemblies()
				.Where(assembly => assembly == typeof(Component).Assembly || assembly.GetReferencedAssemblies().Any(reference => reference.Name == "UnityEngine"))
				.SelectMany(assembly => assembly.GetTypes())
				.First(type => type.Name == name && typeof(Component).IsAssignableFrom(type));
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Takes the first active object that has any Camera; Unity's Camera.main takes an enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main => Host.Active().Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
	}

	public class Canvas : Behaviour {
		public Camera worldCamera;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	/// <summary>A clip plays until another one is played.</summary>
	public class Animation : Behaviour {
		public string playing { get; private set; }

		/// <summary>
		/// Any name is accepted and recorded here; Unity's Play returns false and plays nothing for
		/// a clip the component does not hold.
		/// </summary>
		public void Play(string animation){
			playing = animation;
		}

		public bool IsPlaying(string name){
			return playing == name;
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>Not Unity's: what AudioSource and ParticleSystem share here. Playing lasts until Stop.</summary>
	public class Playback : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public class AudioSource : Playback {
		public AudioClip clip;
		public bool loop;
	}

	public class ParticleSystem : Playback {
	}

	public class Sprite : Object {
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public enum KeyCode { Escape }

	public enum ScreenOrientation { LandscapeLeft }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static ScreenOrientation orientation { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug {
		public static void Log(object message){
			Console.Error.WriteLine(message);
		}
	}

	public sealed class HideInInspector : Attribute {
	}

	public sealed class HeaderAttribute : Attribute {
		public HeaderAttribute(string header){
		}
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call){
			listeners.Add(call);
		}

		public void Invoke(){
			listeners.ToList().ForEach(listener => listener());
		}
	}
}

namespace UnityEngine.UI {

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent : UnityEvent {
		}
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Sprite overrideSprite;
		public Color color = Color.white;
	}

	public class RawImage : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
