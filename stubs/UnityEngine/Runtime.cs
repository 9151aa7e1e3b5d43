// Stand-in for Unity's player loop internals (not public API): registry, messages, frame order, coroutines, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class World
	{
		internal enum Wait { NextFrame, Seconds, FixedUpdate, EndOfFrame, Coroutine }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly List<BoxCollider> boxes = new List<BoxCollider>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static GameObject prefabRoot;
		static double fixedAccumulator;
		static int phaseSerial;

		internal static GameObject PrefabRoot
		{
			get
			{
				if (ReferenceEquals(prefabRoot, null)) NewPrefabRoot();
				return prefabRoot;
			}
		}

		static void NewPrefabRoot()
		{
			prefabRoot = new GameObject("PrefabRoot");
			prefabRoot.SetActive(false);
		}

		internal static bool IsPrefab(GameObject go)
		{
			return !ReferenceEquals(prefabRoot, null) && go.m_Transform.root == prefabRoot.m_Transform;
		}

		// Drops the world without any message.
		internal static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			cameras.Clear();
			boxes.Clear();
			resources.Clear();
			foreach (Coroutine c in coroutines) c.m_Killed = true;
			coroutines.Clear();
			destroys.Clear();
			fixedAccumulator = 0;
			NewPrefabRoot();
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			else if (c is Camera cam) cameras.Add(cam);
			else if (c is BoxCollider box) boxes.Add(box);
		}

		static void ComponentRemoved(Component c)
		{
			if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopCoroutines(mb); }
			else if (c is Camera cam) cameras.Remove(cam);
			else if (c is BoxCollider box) boxes.Remove(box);
		}

		// ---- messages ----

		// The most-derived method of that name with that many parameters, any visibility (cached per type).
		static MethodInfo FindMessage(Type type, string name, int argc)
		{
			if (!messageCache.TryGetValue(type, out Dictionary<string, MethodInfo> byName))
				messageCache[type] = byName = new Dictionary<string, MethodInfo>();
			string key = name + "/" + argc;
			if (byName.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
			byName[key] = found;
			return found;
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.m_Enabled && b.m_GameObject != null && b.m_GameObject.activeInHierarchy;
		}

		// Calls the message if the type has it; exceptions are logged and swallowed, like Unity.
		internal static bool Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMessage(b.GetType(), name, args.Length);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(b, args);
				if (name == "Start" && result is IEnumerator routine) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			return true;
		}

		internal static void LogException(Exception e)
		{
			StringBuilder trace = new StringBuilder();
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (!line.Contains("System.Reflection.") && !line.Contains("InvokeStub_")) trace.Append('\n').Append(line.TrimEnd());
			Debug.LogError(e.GetType().Name + ": " + e.Message + trace);
		}

		// Calls a message on every running (enabled, active, started) behaviour; a snapshot is iterated.
		static void CallAll(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.m_Started && Runs(b)) Call(b, name);
		}

		// OnApplicationPause/Focus/Quit: every running behaviour that has had Awake.
		internal static void SendToAll(string name, params object[] args)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.m_Awoken && Runs(b)) Call(b, name, args);
		}

		// A message to the running behaviours of one object (physics callbacks).
		internal static void SendTo(GameObject go, string name, object arg)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour b && Runs(b)) Call(b, name, arg);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.m_Awoken || b.m_Destroyed) return;
			b.m_Awoken = true;
			Call(b, "Awake");
		}

		// Awake for every not-yet-awoken behaviour of the active part of this tree.
		internal static void AwakeTree(GameObject go)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour b) Awake(b);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				AwakeTree(child.m_GameObject);
		}

		// After SetActive or a parent change: Awake on activation, coroutines stop on deactivation.
		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			// No OnEnable or OnDisable is sent when activation changes here, unlike Unity, which
			// sends them to each enabled behaviour on the object.
			bool now = go.activeInHierarchy;
			if (!wasActive && now) AwakeTree(go);
			else if (wasActive && !now)
				foreach (Coroutine c in coroutines.ToArray())
					if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy) Kill(c);
		}

		// ---- frame ----

		internal static void Step(float dt)
		{
			Time.BeginFrame(dt);
			float frameDelta = Time.deltaTime;

			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.m_Awoken && !b.m_Started && Runs(b))
				{
					b.m_Started = true;
					Call(b, "Start");
				}

			fixedAccumulator += frameDelta;
			// The catch-up loop has no cap in this stub; Unity limits how far fixed steps catch up
			// in one frame through Time.maximumDeltaTime.
			while (Time.fixedDeltaTime > 0f && fixedAccumulator + 1e-6 >= Time.fixedDeltaTime)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.s_DeltaTime = Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Resume(Wait.FixedUpdate);
				Time.s_DeltaTime = frameDelta;
			}

			CallAll("Update");
			Resume(Wait.NextFrame);
			CallAll("LateUpdate");
			// OnGUI runs once a frame here; Unity calls it once per GUI event, so several times a
			// frame.
			CallAll("OnGUI");
			Resume(Wait.EndOfFrame);
			RunDestroys();
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_Routine = routine, m_Owner = owner };
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: the routine is null");
				co.m_Finished = true;
				return co;
			}
			if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.m_Finished = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (ReferenceEquals(c.m_Owner, owner)) Kill(c);
		}

		// A killed coroutine never finishes, so whoever waits on it waits for ever (as in Unity).
		static void Kill(Coroutine c)
		{
			c.m_Killed = true;
			coroutines.Remove(c);
		}

		static void Finish(Coroutine c)
		{
			c.m_Finished = true;
			coroutines.Remove(c);
			foreach (Coroutine w in c.m_Waiters.ToArray())
				if (!w.m_Killed && !w.m_Finished) Advance(w);
			c.m_Waiters.Clear();
		}

		// Runs the routine to its next yield and files it under what it waits for.
		static void Advance(Coroutine c)
		{
			while (true)
			{
				if (c.m_Killed || c.m_Finished) return;
				MonoBehaviour owner = c.m_Owner;
				if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy) { Kill(c); return; }
				bool more;
				try { more = c.m_Routine.MoveNext(); }
				catch (Exception e)
				{
					LogException(e);
					Finish(c);
					return;
				}
				if (!more) { Finish(c); return; }
				object y = c.m_Routine.Current;
				if (y is Coroutine child)
				{
					if (child.m_Finished) continue;
					c.m_Wait = Wait.Coroutine;
					child.m_Waiters.Add(c);
					return;
				}
				c.m_Frame = Time.frameCount;
				c.m_Serial = phaseSerial;
				if (y is WaitForSeconds ws) { c.m_Wait = Wait.Seconds; c.m_Until = Time.s_Time + ws.m_Seconds; }
				else if (y is WaitForFixedUpdate) c.m_Wait = Wait.FixedUpdate;
				else if (y is WaitForEndOfFrame) c.m_Wait = Wait.EndOfFrame;
				else c.m_Wait = Wait.NextFrame; // null, 1, true, a WWW (done at once) ...
				return;
			}
		}

		// Resumes what waits for this phase; anything that yielded during this phase waits for the next one.
		static void Resume(Wait phase)
		{
			int serial = ++phaseSerial;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.m_Killed || c.m_Finished || c.m_Serial >= serial) continue;
				bool due;
				switch (c.m_Wait)
				{
					case Wait.NextFrame: due = phase == Wait.NextFrame && c.m_Frame < Time.frameCount; break;
					case Wait.Seconds: due = phase == Wait.NextFrame && c.m_Frame < Time.frameCount && Time.s_Time >= c.m_Until; break;
					case Wait.FixedUpdate: due = phase == Wait.FixedUpdate; break;
					case Wait.EndOfFrame: due = phase == Wait.EndOfFrame; break;
					default: due = false; break;
				}
				if (due) Advance(c);
			}
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float t)
		{
			destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
		}

		static void RunDestroys()
		{
			for (int round = 0; round < 100; round++)
			{
				List<Object> due = new List<Object>();
				for (int i = destroys.Count - 1; i >= 0; i--)
					if (destroys[i].Value <= Time.s_Time)
					{
						due.Add(destroys[i].Key);
						destroys.RemoveAt(i);
					}
				if (due.Count == 0) return;
				due.Reverse();
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			if (obj is GameObject go) DestroyObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
				// Only OnDestroy is sent here; Unity sends OnDisable to an enabled behaviour
				// before its OnDestroy.
				if (c is MonoBehaviour b && b.m_Awoken) Call(b, "OnDestroy");
				c.m_Destroyed = true;
				ComponentRemoved(c);
			}
			else obj.m_Destroyed = true;
		}

		// The object and all its children: OnDestroy on each (parents first), then they are gone.
		static void DestroyObject(GameObject root)
		{
			Transform parent = root.m_Transform.m_Parent;
			if (parent != null) parent.m_Children.Remove(root.m_Transform);
			root.m_Transform.m_Parent = null;
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root, tree);
			foreach (GameObject go in tree)
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour b && b.m_Awoken && !b.m_Destroyed) Call(b, "OnDestroy");
			foreach (GameObject go in tree)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
					ComponentRemoved(c);
				}
				objects.Remove(go);
			}
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
				CollectTree(child.m_GameObject, tree);
		}
	}
}
