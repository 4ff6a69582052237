// Stand-in for the Unity engine's player loop: the objects of the loaded scenes, the script messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, destroys
// at the end of the frame and scene loads. Time is simulated: each frame is a step the host asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> s_Colliders = new List<Collider>();
		internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<Action> s_Posted = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
		static int s_Serial;
		static double s_FixedAccumulator;
		internal static bool s_Loading;
		internal static bool s_InFixedUpdate;
		/// Every exception a script threw; the loop logs it and goes on, as Unity does.
		internal static readonly List<Exception> s_Exceptions = new List<Exception>();

		internal static void Register(GameObject go)
		{
			go.m_Serial = ++s_Serial;
			s_Objects.Add(go);
		}

		/// The live objects of the loaded scenes, prefabs left out, in creation order.
		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>(s_Objects.Count);
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && !go.IsAsset) list.Add(go);
			return list;
		}

		/// Runs an action at the start of the next frame (for answers that arrive "later").
		internal static void Post(Action action) { s_Posted.Add(action); }

		/// Turns a hierarchy built by the host into a prefab: kept out of the scene, never updated.
		internal static T MakeAsset<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? (obj as Component).gameObject;
			foreach (GameObject g in go.SelfAndDescendants())
				foreach (Component c in g.m_Components)
					if (c is MonoBehaviour && ((MonoBehaviour)c).m_OnEnableCalled) Disable((MonoBehaviour)c);
			go.transform.root.gameObject.m_IsAsset = true;
			return obj;
		}

		internal static void ComponentAdded(Component c)
		{
			Cloner.FillDefaults(c);
			if (c is MonoBehaviour) { s_Behaviours.Add((MonoBehaviour)c); Refresh((MonoBehaviour)c); }
			if (c is Collider) s_Colliders.Add((Collider)c);
			if (c is Rigidbody) s_Bodies.Add((Rigidbody)c);
		}

		/// Brings every script below the object in line with its active and enabled state:
		/// Awake the first time its object is active, then OnEnable or OnDisable.
		internal static void Refresh(GameObject root)
		{
			if (s_Loading) return;
			foreach (GameObject go in root.SelfAndDescendants().ToList())
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			if (s_Loading || mb.m_Destroyed) return;
			GameObject go = mb.m_GameObject;
			if (go.IsAsset) return;
			bool active = go.activeInHierarchy;
			if (active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Send(mb, "Awake");
				if (mb.m_Destroyed) return;
				active = go.activeInHierarchy;
			}
			bool on = active && mb.enabled && mb.m_Awoken;
			if (on && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Send(mb, "OnEnable");
			}
			else if (!on && mb.m_OnEnableCalled) Disable(mb);
			if (!active) StopCoroutines(mb);
		}

		static void Disable(MonoBehaviour mb)
		{
			mb.m_OnEnableCalled = false;
			Send(mb, "OnDisable");
		}

		// ---- messages

		static MethodInfo FindMessage(Type type, string message)
		{
			MethodInfo m;
			if (s_Messages.TryGetValue((type, message), out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
				if (m != null) break;
			}
			s_Messages[(type, message)] = m;
			return m;
		}

		/// Calls the script's method of that name, if it has one; an exception is logged, not thrown.
		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMessage(mb.GetType(), message);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { LogException(e); }
		}

		/// Sends a message to every script on the object, enabled or not (as Unity does for physics).
		internal static void SendToObject(GameObject go, string message, object arg)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed) Send((MonoBehaviour)c, message, arg);
		}

		internal static void LogException(Exception e)
		{
			s_Exceptions.Add(e);
			Debug.Write(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
		}

		// ---- the frame

		internal static void Frame(float dt)
		{
			ProcessPendingLoad();
			Time.s_FrameCount++;
			Time.s_UnscaledDeltaTime = dt;
			Time.s_DeltaTime = dt * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;
			Time.s_UnscaledTime += dt;

			RunStarts();
			Action[] posted = s_Posted.ToArray();
			s_Posted.Clear();
			foreach (Action a in posted)
			{
				try { a(); } catch (Exception e) { LogException(e); }
			}

			RunStarts();
			// The accumulator has no cap, so a long frame runs every fixed step it covers: a 1 s
			// frame with a 0.02 s fixedDeltaTime runs 50. Unity stops after Time.maximumDeltaTime
			// worth of steps.
			s_FixedAccumulator += Time.s_DeltaTime;
			while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.s_FixedTime += Time.fixedDeltaTime;
				s_InFixedUpdate = true;
				try
				{
					foreach (MonoBehaviour mb in Running()) Call(mb, ref mb.m_FixedUpdate, "FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
				}
				finally { s_InFixedUpdate = false; }
				RunStarts();
			}
			foreach (MonoBehaviour mb in Running()) Call(mb, ref mb.m_Update, "Update");
			RunCoroutines(false);
			foreach (MonoBehaviour mb in Running()) Call(mb, ref mb.m_LateUpdate, "LateUpdate");
			RunCoroutines(true);

			Object[] queue = s_DestroyQueue.ToArray();
			s_DestroyQueue.Clear();
			foreach (Object o in queue)
				if (!o.m_Destroyed) DestroyNow(o);
			// PlayerPrefs are written at the end of every frame here, whereas Unity writes them to
			// disk only on quit or on an explicit PlayerPrefs.Save.
			PlayerPrefs.Save();
			ProcessPendingLoad();
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>(s_Behaviours.Count);
			foreach (MonoBehaviour mb in s_Behaviours)
				if (mb.m_Started && mb.m_OnEnableCalled) list.Add(mb);
			return list;
		}

		static void Call(MonoBehaviour mb, ref Action cached, string message)
		{
			if (mb.m_Destroyed || !mb.m_OnEnableCalled) return;
			if (cached == null)
			{
				MethodInfo m = FindMessage(mb.GetType(), message);
				if (m == null || m.GetParameters().Length != 0) cached = Nothing;
				else if (m.ReturnType == typeof(void)) cached = (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
				else cached = () => Send(mb, message);
			}
			if (cached == Nothing) return;
			try { cached(); } catch (Exception e) { LogException(e); }
		}

		static readonly Action Nothing = () => { };

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started || !mb.m_OnEnableCalled || mb.m_Destroyed) continue;
				mb.m_Started = true;
				Send(mb, "Start");
			}
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (Object.IsNull(owner) || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (Object.IsNull(owner) ? "null" : owner.name) + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Stack.Push(routine);
			Advance(c);
			if (!c.m_Done) s_Coroutines.Add(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.m_ResumeTime = -1;
			c.m_EndOfFrame = false;
			c.m_WaitFor = null;
			while (true)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.m_Done = true; return; }
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0) { c.m_Done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds) { c.m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds; return; }
				if (y is WaitForEndOfFrame) { c.m_EndOfFrame = true; return; }
				if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine)
				{
					if (((Coroutine)y).m_Done) continue;
					c.m_WaitFor = (Coroutine)y;
					return;
				}
				// Every other yielded value, null included, waits one frame, so a
				// WaitForFixedUpdate or an AsyncOperation also resumes at the next frame's
				// coroutine pass. Unity would wait for the next physics step or for the operation
				// to finish.
				c.m_ResumeFrame = Time.frameCount + 1;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				if (Object.IsNull(c.m_Owner) || !c.m_Owner.m_GameObject.activeInHierarchy) { c.m_Done = true; continue; }
				if (c.m_EndOfFrame != endOfFrame) continue;
				bool ready;
				if (endOfFrame) ready = true;
				else if (c.m_WaitFor != null) ready = c.m_WaitFor.m_Done;
				else if (c.m_ResumeTime >= 0) ready = Time.time >= c.m_ResumeTime - 1e-5f;
				else ready = Time.frameCount >= c.m_ResumeFrame;
				if (ready) Resume(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		/// A coroutine that finishes lets the ones waiting on it go on in the same frame, as in Unity.
		static void Resume(Coroutine c)
		{
			Advance(c);
			if (!c.m_Done) return;
			foreach (Coroutine w in s_Coroutines.ToArray())
				if (w.m_WaitFor == c && !w.m_Done) Resume(w);
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in s_Coroutines)
				if (c.m_Owner == (object)mb) c.m_Done = true;
		}

		// ---- destroying

		internal static void DestroyLater(Object obj)
		{
			if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = go.SelfAndDescendants().ToList();
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_OnEnableCalled) Disable((MonoBehaviour)c);
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken && !c.m_Destroyed) Send((MonoBehaviour)c, "OnDestroy");
				Transform p = go.transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components) Forget(c);
					g.m_Destroyed = true;
				}
				s_Objects.RemoveAll(g => g.m_Destroyed);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				// A Transform is left alone with no message, whereas Unity logs an error that it
				// can't be destroyed.
				if (comp is Transform) return;
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.m_OnEnableCalled) Disable(mb);
				if (mb != null && mb.m_Awoken) Send(mb, "OnDestroy");
				comp.m_GameObject.m_Components.Remove(comp);
				Forget(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour) { s_Behaviours.Remove((MonoBehaviour)c); StopCoroutines((MonoBehaviour)c); }
			if (c is Collider) { s_Colliders.Remove((Collider)c); Physics.Forget((Collider)c); }
			if (c is Rigidbody) s_Bodies.Remove((Rigidbody)c);
		}

		// ---- scenes

		internal sealed class SceneInfo
		{
			internal string name;
			internal int buildIndex;
			internal Action build;
		}

		internal static readonly List<SceneInfo> s_Scenes = new List<SceneInfo>();
		internal static SceneInfo s_Active;
		static SceneInfo s_Pending;

		internal static void RequestLoad(SceneInfo scene)
		{
			if (scene == null) Debug.LogError("Scene couldn't be loaded because it has not been added to the build settings");
			else s_Pending = scene;
		}

		static void ProcessPendingLoad()
		{
			SceneInfo scene = s_Pending;
			if (scene == null) return;
			s_Pending = null;
			foreach (GameObject go in SceneObjects())
				if (go.transform.m_Parent == null && !go.m_DontDestroy && !go.m_Destroyed) DestroyNow(go);
			s_Active = scene;
			int first = s_Serial;
			s_Loading = true;
			try { scene.build(); }
			catch (Exception e) { LogException(e); }
			finally { s_Loading = false; }
			foreach (GameObject go in SceneObjects())
				if (go.m_Serial > first && go.transform.m_Parent == null) Refresh(go);
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_OnEnableCalled && !mb.m_Destroyed) Send(mb, "OnLevelWasLoaded", scene.buildIndex);
		}

		/// Loads a scene at once, outside the frame (the host's first load, a test's setup).
		internal static void LoadNow(int buildIndex)
		{
			SceneManagement.SceneManager.LoadScene(buildIndex);
			ProcessPendingLoad();
		}

		/// Forgets every object, scene, clock and setting, so a test starts from nothing.
		internal static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Colliders.Clear();
			s_Bodies.Clear();
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_Posted.Clear();
			s_Exceptions.Clear();
			s_Scenes.Clear();
			s_Active = null;
			s_Pending = null;
			s_FixedAccumulator = 0;
			Physics.s_Overlaps.Clear();
			Time.Reset();
			PlayerPrefs.Reload();
			CytarexCrossPromo.Reset();
			MessageBroker.Reset();
		}
	}
}
