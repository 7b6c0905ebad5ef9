// Stand-in for the engine's player loop (UnityEngine): scene loading, Awake/Start/Update order, invokes,
// coroutines, messages and destruction. The start program registers one builder per scene and drives Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float due; }

		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool building, makingPrefab;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLoad = -1;
		static float fixedTime;

		public static readonly List<Exception> errors = new List<Exception>();

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		public static GameObject Prefab(Func<GameObject> build)
		{
			makingPrefab = true;
			try { return build(); }
			finally { makingPrefab = false; }
		}

		internal static void RequestLoad(int index) { pendingLoad = index; }

		public static void LoadScene(int index)
		{
			pendingLoad = -1;
			foreach (Component c in components.ToArray())
				if (c is Transform && c && c.transform.parent == null && !c.gameObject.kept) DestroyNow(c.gameObject);
			Application.loadedLevel = index;
			building = true;
			try { scenes[index](); }
			finally { building = false; }
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && c && !((MonoBehaviour)c).awoken && c.gameObject.activeInHierarchy) Wake((MonoBehaviour)c);
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && c && c.gameObject.activeInHierarchy) Call(c, "OnLevelWasLoaded", index);
		}

		public static void Step(float dt)
		{
			Time.unscaledDeltaTime = dt;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			for (bool any = true; any; )
			{
				any = false;
				foreach (MonoBehaviour b in Live())
					if (!b.started && IsLive(b))
					{
						any = b.started = true;
						IEnumerator routine = Call(b, "Start", null) as IEnumerator;
						if (routine != null) StartCoroutine(b, routine);
					}
			}
			// Update runs before FixedUpdate and the physics step, unlike Unity, which runs
			// FixedUpdate and physics before Update in each frame.
			Run("Update");
			float delta = Time.deltaTime;
			// The number of fixed steps per frame has no cap, so a large dt runs FixedUpdate many
			// times. Unity limits the catch-up with Time.maximumDeltaTime.
			for (fixedTime += delta; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Run("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}
			Time.deltaTime = delta;
			Run("LateUpdate");
			foreach (Invocation i in invokes.ToArray())
				if (i.due <= Time.time && invokes.Remove(i) && i.target) Call(i.target, i.method, null);
			// Coroutines resume after LateUpdate and after invokes. Unity resumes coroutines that
			// yielded null or WaitForSeconds after Update and before LateUpdate.
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.resumeAt <= Time.time && c.frame < Time.frameCount) Advance(c);
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time && destroyQueue.Remove(d)) DestroyNow(d.Key);
			Input.EndFrame();
			if (pendingLoad >= 0) LoadScene(pendingLoad);
		}

		public static void Reset()
		{
			foreach (Component c in components.ToArray())
				if (c is Transform && c && c.transform.parent == null) DestroyNow(c.gameObject);
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			errors.Clear();
			pendingLoad = -1;
			fixedTime = Time.time = 0f;
			Time.timeScale = 1f;
			Input.EndFrame();
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (Component c in components)
				if (c is MonoBehaviour && IsLive((MonoBehaviour)c)) live.Add((MonoBehaviour)c);
			return live;
		}

		static bool IsLive(MonoBehaviour b) { return b && b.awoken && b.enabledFlag && b.gameObject.activeInHierarchy; }

		static void Run(string method)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && IsLive(b)) Call(b, method, null);
		}

		internal static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabledFlag && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		internal static void AwakeNew(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			root.Collect(tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && !building && !((MonoBehaviour)c).awoken && g.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (building || go.isPrefab) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || go.activeInHierarchy != nowActive) continue;
				if (nowActive && !b.awoken) Wake(b);
				else if (b.awoken && b.enabledFlag) Call(b, nowActive ? "OnEnable" : "OnDisable", null);
				if (!nowActive) coroutines.RemoveAll(r => r.owner == b);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds only waits one frame, including a
			// Coroutine returned by StartCoroutine. Unity instead waits for that nested coroutine
			// to finish.
			c.resumeAt = wait != null ? Time.time + wait.seconds : 0f;
			c.frame = Time.frameCount;
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			List<Component> doomed = new List<Component>();
			if (go == null) doomed.Add((Component)obj);
			else
			{
				List<GameObject> tree = new List<GameObject>();
				go.Collect(tree);
				foreach (GameObject g in tree) doomed.AddRange(g.components);
			}
			foreach (Component c in doomed)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !b.awoken) continue;
				if (b.enabledFlag && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
			}
			foreach (Component c in doomed)
			{
				c.destroyed = true;
				if (go != null) c.gameObject.destroyed = true;
				components.Remove(c);
				c.gameObject.components.Remove(c);
				invokes.RemoveAll(i => i.target == c);
				coroutines.RemoveAll(r => r.owner == c);
			}
			if (go != null) go.transform.SetParentRaw(null);
		}

		internal static object Call(object target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name, arg == null ? 0 : 1) ?? (arg != null ? Find(target.GetType(), name, 0) : null);
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static MethodInfo Find(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
			return methods[key] = found;
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}
	}
}
