// Stand-in for the Unity engine (not the engine itself): its object model, as far as the game's scripts use it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal virtual bool dead { get; set; }
		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b) {
			return (a is null || a.dead) ? (b is null || b.dead) : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o && this == o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>
		/// Destruction happens at once in this stub, while Unity defers it to the end of the frame.
		/// A component passed alone is not destroyed, unlike in Unity, which removes it.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			if (t > 0)
				Host.Later (obj, () => Destroy (obj), t);
			else if (obj is GameObject gameObject && !gameObject.dead)
				gameObject.Destroy ();
		}

		public static void DontDestroyOnLoad (Object target) {
			(target as GameObject ?? ((Component)target).gameObject).keep = true;
		}

		public static T FindObjectOfType<T> () where T : Component {
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			return Host.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;
		bool active = true;

		public Transform transform { get; }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		// Every transform is a RectTransform here, so UI scripts find one on any object.
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<RectTransform> ();
			Host.objects.Add (this);
		}

		public void SetActive (bool value) { active = value; }

		public static GameObject Find (string name) {
			return Host.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		// Awake and OnEnable run at once on an active object, so a scene's fields are set after them.
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour && activeInHierarchy) {
				Host.Send (behaviour, "Awake");
				if (!dead)
					Host.Send (behaviour, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T GetComponentInChildren<T> () where T : Component { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		// The object itself first, then its children depth-first; active ones only.
		public T[] GetComponentsInChildren<T> () where T : Component {
			return Tree ().Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}

		IEnumerable<GameObject> Tree () {
			return new[] { this }.Concat (transform.children.SelectMany (child => child.gameObject.Tree ()));
		}

		internal void Destroy () {
			transform.SetParent (null);
			foreach (var o in Tree ().ToArray ()) {
				foreach (var behaviour in o.components.OfType<MonoBehaviour> ())
					if (behaviour.enabled)
						Host.Send (behaviour, "OnDisable");
				o.dead = true;
				Host.objects.Remove (o);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool dead { get { return gameObject.dead; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T> (); }

		// As in Unity, an inactive object finds nothing.
		public T GetComponentInParent<T> () where T : Component {
			for (var t = gameObject.activeInHierarchy ? transform : null; t != null; t = t.parent)
				if (t.GetComponent<T> () != null)
					return t.GetComponent<T> ();
			return null;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Host.Start (this, routine); }
		public void StopAllCoroutines () { Host.routines.RemoveAll (r => r.owner == this); }
		public void Invoke (string methodName, float time) { Host.Later (this, () => Host.Send (this, methodName), time); }
		public void CancelInvoke () { Host.calls.RemoveAll (c => c.owner == this); }
		public static void print (object message) { System.Console.WriteLine (message); }
	}

	// Positions are kept as set, not composed with the parent's.
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }

		public Transform GetChild (int index) { return children[index]; }
		/// <summary>
		/// Only a direct child's exact name matches here. Unity also accepts a path.
		/// </summary>
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.name == name); }

		public void SetParent (Transform newParent) {
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}
	}

	public class RectTransform : Transform {
		public Vector2 offsetMin;
	}
}
