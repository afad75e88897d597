// Plain stand-in of Unity's player loop (scenes, prefabs, frames, clicks) for this project (no renderer/physics).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine;

public static class Host
{
	public static float frameTime = 1f / 30;
	internal const BindingFlags BF = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	internal static List<GameObject> roots = new();
	internal static List<MonoBehaviour> mbs = new();
	internal static List<Coroutine> cos = new();
	internal static Dictionary<string, Action> scenes = new();
	internal static Dictionary<string, GameObject> prefabs = new();
	internal static int defer, assetMode;
	internal static string pending;

	public static void RegisterScene(string name, Action build) => scenes[name] = build;

	public static GameObject RegisterPrefab(string path, Func<GameObject> build)
	{
		assetMode++;
		try { return prefabs[path] = build(); }
		finally { assetMode--; }
	}

	public static void Build(Action build)
	{
		defer++;
		try { build(); }
		finally { defer--; }
		Sync(null);
	}

	public static void LoadScene(string name)
	{
		var b = scenes[name];
		pending = null;
		foreach (var g in roots.ToArray()) if (!g.kept) Object.Destroy(g);
		Build(b);
	}

	public static void Frame(int count = 1)
	{
		for (int i = 0; i < count; i++)
		{
			// Each frame advances time by exactly frameTime, a fixed step, whereas Unity's
			// deltaTime follows the real time that has elapsed.
			Time.frameCount++;
			Time.time += frameTime;
			Time.deltaTime = Time.unscaledDeltaTime = frameTime;
			var l = mbs.ToArray();
			foreach (var m in l) if (m.on && !m.started) { m.started = true; m.Call("Start"); }
			foreach (var m in l) if (m.on && m.started) m.Call("Update");
			RunCos(false);
			foreach (var m in mbs.ToArray()) if (m.on && m.started) m.Call("LateUpdate");
			foreach (var m in mbs.ToArray()) if (m.on && m is AudioSource a) a.Tick(frameTime);
			RunCos(true);
			if (pending != null) LoadScene(pending);
		}
	}

	public static void Run(float seconds)
	{
		for (float end = Time.time + seconds - 1e-4f; Time.time < end;) Frame();
	}

	public static void Wire(Button button, Object target, string method, params object[] args) => Wire(button.onClick, target, method, args);
	public static void Wire(UnityEvent e, Object target, string method, params object[] args) => e.calls.Add((target, method, args));

	public static bool Click(Button b)
	{
		if (b == null || !b.gameObject.activeInHierarchy || !b.interactable) return false;
		b.onClick.Invoke();
		return true;
	}

	public static IEnumerable<T> All<T>() where T : Component => roots.ToArray().SelectMany(r => r.Tree()).SelectMany(g => g.comps).OfType<T>().ToList();

	public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

	public static void Quit() { foreach (var m in mbs.ToArray()) if (m.on) m.Call("OnApplicationQuit"); }

	public static void Reset()
	{
		foreach (var g in roots.Concat(prefabs.Values).ToArray())
			try { Object.Destroy(g); } catch (Exception) { }
		(pending, defer, assetMode, Time.time, Time.frameCount, Screen.width, Screen.height) = (null, 0, 0, 0, 0, 1080, 1920);
		roots.Clear(); mbs.Clear(); cos.Clear(); scenes.Clear(); prefabs.Clear(); PlayerPrefs.DeleteAll();
		frameTime = Time.deltaTime = Time.unscaledDeltaTime = 1f / 30;
		Application.Defaults();
		Random.InitState(Environment.TickCount);
	}

	internal static void Sync(GameObject g)
	{
		if (defer > 0) return;
		var l = g == null ? mbs.ToList() : g.Tree().SelectMany(x => x.comps).OfType<MonoBehaviour>().ToList();
		// All Awake calls of the batch run before any OnEnable; Unity calls each script's OnEnable
		// right after that script's own Awake.
		foreach (var m in l) if (!m.woke && Live(m)) { m.woke = true; m.Call("Awake"); }
		foreach (var m in l)
			if (m.woke && Live(m) != m.on)
				if (m.on) m.Off();
				else { m.on = true; m.Call("OnEnable"); }
	}
	static bool Live(MonoBehaviour m) => !m.dead && m.go.activeInHierarchy;

	static void RunCos(bool eof)
	{
		foreach (var c in cos.ToArray()) if (!c.done && c.Ready(eof)) c.Step();
		cos.RemoveAll(c => c.done);
	}

	internal static void Send(object t, string n, object[] a)
	{
		var m = t.GetType().GetMethods(BF).First(x => x.Name == n && x.GetParameters().Length >= a.Length && x.GetParameters().Count(p => !p.IsOptional) <= a.Length);
		m.Invoke(t, BindingFlags.DoNotWrapExceptions, null, a.Concat(m.GetParameters().Skip(a.Length).Select(p => p.DefaultValue)).ToArray(), null);
	}
}
