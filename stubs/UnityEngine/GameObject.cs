// Stand-in for the engine's GameObject (UnityEngine): components, tag, layer, active state and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// SetActive notes activeInHierarchy across the subtree before the change and reports each
	/// object whose value flipped to EngineLoop.ActiveChanged. Tag and layer are unchecked fields:
	/// an undefined tag or a layer outside 0 to 31 is accepted, and CompareTag with an undefined
	/// tag gives false, unlike Unity, which reports an error.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, kept, isPrefab;
		Transform _transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, EngineLoop.makingPrefab) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			_transform = (Transform)AddComponentRaw(typeof(Transform));
		}

		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) { ChangeActive(value, false); }

		public void SetActiveRecursively(bool value) { ChangeActive(value, true); }

		void ChangeActive(bool value, bool recursive)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(tree);
			bool[] before = tree.ConvertAll(g => g.activeInHierarchy).ToArray();
			if (recursive) foreach (GameObject g in tree) g.activeSelfFlag = value;
			else activeSelfFlag = value;
			for (int i = 0; i < tree.Count; i++)
				if (before[i] != tree[i].activeInHierarchy) EngineLoop.ActiveChanged(tree[i], !before[i]);
		}

		internal void Collect(List<GameObject> tree)
		{
			tree.Add(this);
			foreach (Transform child in _transform.children) child.gameObject.Collect(tree);
		}

		internal Component AddComponentRaw(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (!isPrefab) EngineLoop.components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = AddComponentRaw(type);
			if (c is MonoBehaviour && !EngineLoop.building && !isPrefab && activeInHierarchy) EngineLoop.Wake((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }

		public T[] GetComponentsInChildren<T>()
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(tree);
			List<T> found = new List<T>();
			foreach (GameObject g in tree)
				if (g.activeInHierarchy) found.AddRange(g.GetComponents<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) EngineLoop.Call(c, methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			for (Transform t = _transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}
