// Stand-in for UnityEngine's scene objects (Object, GameObject, Component, Transform, MonoBehaviour and the
// components the scripts use): no renderer, but instantiating, destroying, finding and messaging are real.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ownName = "";
		internal bool destroyed;

		public virtual string name { get { return ownName; } set { ownName = value; } }

		internal virtual bool Dead { get { return destroyed; } }

		static bool Alive (Object o) { return !ReferenceEquals (o, null) && !o.Dead; }

		// A destroyed object equals null and is false, as in Unity.
		public static implicit operator bool (Object o) { return Alive (o); }
		public static bool operator == (Object a, Object b) { return Alive (a) || Alive (b) ? ReferenceEquals (a, b) : true; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		// Clones the whole game object with its children, adds it to the scene and returns the clone's counterpart of original.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object> ();
			GameObject copy = Copy (root, map, position - root.transform.position);
			copy.name = root.name + "(Clone)";
			copy.transform.parentTransform = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (object clone in map.Values) {
				for (Type t = clone.GetType (); clone is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (clone);
						if (value != null && map.ContainsKey (value)) field.SetValue (clone, map [value]);
					}
				}
			}
			Engine.Log ("Instantiate " + copy.name + " at " + position);
			return (Object)map [original];
		}

		static GameObject Copy (GameObject original, Dictionary<object, object> map, Vector3 offset)
		{
			var copy = (GameObject)original.MemberwiseClone ();
			copy.components = new List<Component> ();
			map [original] = copy;
			foreach (Component c in original.components) {
				// Every field is copied as it is, private and internal ones included. A clone of a
				// behaviour that has already started therefore keeps started set and never gets
				// Start, while Unity calls Start on each clone.
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				copy.components.Add (k);
				map [c] = k;
			}
			copy.transform = (Transform)map [original.transform];
			copy.transform.children = new List<Transform> ();
			copy.transform.position = original.transform.position + offset;
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, map, offset).transform.parent = copy.transform;
			Engine.scene.Add (copy);
			return copy;
		}

		// Removes the object, or a component's object, with its children at the end of the frame.
		public static void Destroy (Object obj)
		{
			// Destroying a component takes its whole game object in this stub; Unity's Destroy on
			// a component removes only that component.
			if (obj) Engine.destroying.Add (obj as GameObject ?? ((Component)obj).gameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.scene.Add (this);
		}

		internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T> () where T : Component, new ()
		{
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public Component GetComponent (Type type) { return components.Find (c => type.IsInstanceOfType (c)); }
		public Component GetComponent (string type) { return components.Find (c => c.GetType ().Name == type); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }

		// Calls the method on each behaviour of this object that has it; inactive objects get no message.
		public void SendMessage (string method, object value = null)
		{
			if (!activeInHierarchy) return;
			// When no behaviour has the method, nothing happens here, while Unity's SendMessage by
			// default logs an error when it finds no receiver.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour) Engine.Call (c, method, value);
		}

		public void BroadcastMessage (string method)
		{
			SendMessage (method);
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.BroadcastMessage (method);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.scene.FindAll (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Dead { get { return destroyed || gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource> (); } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText> (); } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public Component GetComponent (string type) { return gameObject.GetComponent (type); }
		public void BroadcastMessage (string method) { gameObject.BroadcastMessage (method); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	// Holds the world position and rotation; a child keeps its own place when its parent moves.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		public void LookAt (Transform target)
		{
			if ((target.position - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation (target.position - position);
		}

		/// <summary>
		/// Only a direct child's exact name matches here; Unity's Find also follows paths split by
		/// '/'.
		/// </summary>
		public Transform Find (string name) { return children.Find (c => c.name == name); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce (Vector3 force) { velocity += force / mass * Time.deltaTime; }
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class AudioSource : Component
	{
		public int priority = 128;
		public float volume = 1;

		public void PlayOneShot (AudioClip clip) { Engine.Log ("Sound " + clip.name + " from " + name); }
	}

	public class GUIText : Component
	{
		string shown = "";

		public string text {
			get { return shown; }
			set { if (value != shown) Engine.Log (name + " shows " + value); shown = value; }
		}
	}

	// Blank placeholders: a name and nothing more.
	public class Font : Object { public Font (string name) { this.name = name; } }
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D (string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip (string name) { this.name = name; } }
}
