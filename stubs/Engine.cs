// Stand-in for the Unity engine, not Unity's code: objects, hierarchy, messages, coroutines,
// Invoke and scene loading, with only the members that the game, the example and the tests call.
// Host is not Unity's: it is how the example does the host's part (frames, keys, scene builders).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;

namespace StandIn {

	/// <summary>The host's side of the stand-in: runs frames, presses keys and builds scenes.</summary>
	public static class Host {

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static float time, deltaTime;
		internal static int frame;
		internal static string levelToLoad;

		public static IEnumerable<GameObject> Roots => roots;

		public static void RegisterScene(string name, Action build){
			sceneBuilders[name] = build;
		}

		/// <summary>The key is down during the next frame only.</summary>
		public static void PressKey(KeyCode key){
			nextKeys.Add(key);
		}

		/// <summary>One frame: Start where due, Update, coroutines and Invokes, then a pending level load.</summary>
		public static void RunFrame(float seconds){
			deltaTime = seconds;
			time += seconds;
			frame++;
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
			List<MonoBehaviour> behaviours = Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach(MonoBehaviour behaviour in behaviours){
				if(!behaviour.started && Live(behaviour)){
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach(MonoBehaviour behaviour in behaviours){
				if(Live(behaviour)){
					Send(behaviour, "Update");
				}
			}
			foreach(Routine routine in routines.ToList()){
				if(!routines.Contains(routine) || frame < routine.frame || time < routine.time){
					continue;
				}
				// Only destruction ends a routine here; in Unity, deactivating the owner's object
				// also stops its coroutines.
				if(routine.owner.gameObject.destroyed || !routine.Step()){
					routines.Remove(routine);
				}
			}
			if(levelToLoad != null){
				string level = levelToLoad;
				levelToLoad = null;
				foreach(GameObject root in roots.Where(root => !root.kept).ToList()){
					UnityEngine.Object.Destroy(root);
				}
				Application.loadedLevelName = level;
				if(sceneBuilders.TryGetValue(level, out Action build)){
					build();
				}
			}
		}

		static bool Live(Component component){
			return !component.gameObject.destroyed && component.gameObject.activeInHierarchy;
		}

		/// <summary>Every active object in the scene, parents before children.</summary>
		internal static IEnumerable<GameObject> Active(){
			Stack<Transform> open = new Stack<Transform>(roots.Select(root => root.transform).Reverse());
			while(open.Count > 0){
				Transform transform = open.Pop();
				if(!transform.gameObject.activeSelf){
					continue;
				}
				yield return transform.gameObject;
				for(int i = transform.children.Count - 1; i >= 0; i--){
					open.Push(transform.children[i]);
				}
			}
		}

		/// <summary>Awake (once) and OnEnable, as an active object gets them.</summary>
		internal static void Wake(Component component){
			if(component is MonoBehaviour behaviour){
				if(!behaviour.awoken){
					behaviour.awoken = true;
					Send(behaviour, "Awake");
				}
				Send(behaviour, "OnEnable");
			}
		}

		/// <summary>Wakes every component of the active objects from top down.</summary>
		internal static void WakeTree(Transform top){
			foreach(GameObject go in Active().Where(go => go.transform.IsUnder(top)).ToList()){
				go.components.ForEach(Wake);
			}
		}

		internal static void Send(MonoBehaviour behaviour, string message){
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			// Exceptions from Awake, Update and the other messages propagate and abort the frame
			// here; Unity logs them and goes on with the other scripts.
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>A coroutine, or an Invoke (a coroutine that waits, then calls its method).</summary>
	class Routine {
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal string invoked;
		internal float time;
		internal int frame;

		internal bool Step(){
			if(!body.MoveNext()){
				return false;
			}
			time = Host.time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
			frame = Host.frame + 1;
			return true;
		}
	}
}

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>A deep copy of the object's hierarchy, named "X(Clone)", put into the scene.</summary>
		public static Object Instantiate(Object original){
			// Only a GameObject can be copied here. Cloned components keep their field values as
			// they are, so a reference to an object inside the original still points into the
			// original; Unity's Instantiate also accepts components and remaps such references to
			// the copies.
			GameObject copy = ((GameObject)original).Copy();
			copy.name += "(Clone)";
			copy.Enter();
			Host.roots.Add(copy);
			Host.WakeTree(copy.transform);
			return copy;
		}

		public static void Destroy(Object obj){
			// Destruction is immediate here, and the object leaves the hierarchy and the roots at
			// once; Unity delays it until after the current Update loop.
			if(obj is GameObject go){
				go.transform.parent = null;
				Host.roots.Remove(go);
				go.Leave();
			}else if(obj is Component component){
				component.gameObject.components.Remove(component);
			}
		}

		public static void DontDestroyOnLoad(Object obj){
			((obj as Component)?.gameObject ?? (GameObject)obj).transform.Root().gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene, kept, destroyed;
		bool active = true;

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool inScene){
			this.name = name;
			this.inScene = inScene;
			components.Add(new Transform{gameObject = this});
			if(inScene){
				Host.roots.Add(this);
			}
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type){
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if(inScene && activeInHierarchy){
				Host.Wake(component);
			}
			return component;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value){
			bool wasActive = activeInHierarchy;
			// Turning an object off sends no OnDisable here, unlike Unity.
			active = value;
			if(inScene && !wasActive && activeInHierarchy){
				Host.WakeTree(transform);
			}
		}

		/// <summary>The first active object with this name, or at this "a/b" path.</summary>
		public static GameObject Find(string name){
			int slash = name.IndexOf('/');
			foreach(GameObject go in Host.Active()){
				if(go.name == (slash < 0 ? name : name.Substring(0, slash))){
					Transform found = slash < 0 ? go.transform : go.transform.Find(name.Substring(slash + 1));
					if(found != null && found.gameObject.activeInHierarchy){
						return found.gameObject;
					}
				}
			}
			return null;
		}

		internal GameObject Copy(){
			GameObject copy = new GameObject(name, false){active = active};
			copy.transform.position = transform.position;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach(Component component in components.Skip(1)){
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach(Transform child in transform){
				child.gameObject.Copy().transform.parent = copy.transform;
			}
			return copy;
		}

		internal void Enter(){
			inScene = true;
			foreach(Transform child in transform){
				child.gameObject.Enter();
			}
		}

		internal void Leave(){
			inScene = false;
			destroyed = true;
			foreach(Transform child in transform){
				child.gameObject.Leave();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}

		internal Component Clone(){
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Vector3 localEulerAngles;

		public Transform parent {
			get => parentTransform;
			set {
				if(parentTransform != null){
					parentTransform.children.Remove(this);
				}else{
					Host.roots.Remove(gameObject);
				}
				parentTransform = value;
				if(value != null){
					value.children.Add(this);
				}else if(gameObject.inScene){
					Host.roots.Add(gameObject);
				}
			}
		}

		/// <summary>The child at this name or "a/b" path, inactive ones too, or null.</summary>
		public Transform Find(string path){
			Transform found = this;
			foreach(string part in path.Split('/')){
				found = found.children.FirstOrDefault(child => child.gameObject.name == part);
				if(found == null){
					return null;
				}
			}
			return found;
		}

		public IEnumerator GetEnumerator(){
			return children.ToList().GetEnumerator();
		}

		internal Transform Root(){
			return parent == null ? this : parent.Root();
		}

		internal bool IsUnder(Transform ancestor){
			return this == ancestor || (parent != null && parent.IsUnder(ancestor));
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield at once; the rest runs in later frames.</summary>
		public void StartCoroutine(IEnumerator routine){
			Run(new Routine{owner = this, body = routine});
		}

		/// <summary>Calls the method of that name, private ones too, after that many seconds.</summary>
		public void Invoke(string methodName, float time){
			Run(new Routine{owner = this, body = Later(methodName, time), invoked = methodName});
		}

		public void CancelInvoke(string methodName){
			Host.routines.RemoveAll(routine => routine.owner == this && routine.invoked == methodName);
		}

		IEnumerator Later(string methodName, float time){
			yield return new WaitForSeconds(time);
			Host.Send(this, methodName);
		}

		static void Run(Routine routine){
			if(routine.Step()){
				Host.routines.Add(routine);
			}
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void LoadLevel(string name){
			Host.levelToLoad = name;
		}
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key){
			return Host.keys.Contains(key);
		}
	}

	public static class Time {
		public static float deltaTime => Host.deltaTime;
	}
}
