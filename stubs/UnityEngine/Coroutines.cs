// Plain stand-in of Unity's MonoBehaviour lifecycle and coroutines for this project (no renderer/physics).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
	internal bool woke, on, started;
	static Dictionary<(Type, string), MethodInfo> found = new();

	internal void Call(string n, object arg = null)
	{
		var k = (GetType(), n);
		if (!found.TryGetValue(k, out var m))
		{
			for (var t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(n, Host.BF | BindingFlags.DeclaredOnly);
			found[k] = m;
		}
		m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length > 0 ? new[] { arg } : null, null);
	}

	internal void Off()
	{
		StopAllCoroutines();
		if (on) { on = false; Call("OnDisable"); }
	}

	public Coroutine StartCoroutine(IEnumerator routine)
	{
		// Starts nothing and returns null silently for an inactive object; Unity also starts
		// nothing there, but logs an error.
		if (!gameObject.activeInHierarchy) return null;
		var c = new Coroutine { owner = this, root = routine };
		c.st.Add(routine);
		Host.cos.Add(c);
		c.Step();
		return c;
	}
	public void StopCoroutine(IEnumerator routine) { foreach (var c in Host.cos) if (c.root == routine && c.owner == this) c.done = true; }
	public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	public void StopAllCoroutines() { foreach (var c in Host.cos) if (c.owner == this) c.done = true; }
}

public class YieldInstruction { }
public class WaitForEndOfFrame : YieldInstruction { }
public class WaitForSeconds : YieldInstruction
{
	internal float s;
	public WaitForSeconds(float seconds) { s = seconds; }
}

public class Coroutine : YieldInstruction
{
	internal MonoBehaviour owner;
	internal IEnumerator root;
	internal List<IEnumerator> st = new();
	internal object wait;
	internal float until;
	internal int frame;
	internal bool done;

	internal bool Ready(bool eof) => wait is WaitForEndOfFrame ? eof : !eof && Time.frameCount > frame
		&& (wait is WaitForSeconds ? Time.time + 1e-4f >= until : wait is Coroutine k ? k.done : !(wait is WWW w) || w.isDone);

	internal void Step()
	{
		while (!done)
		{
			var e = st[st.Count - 1];
			if (!e.MoveNext()) { st.RemoveAt(st.Count - 1); done = st.Count == 0; continue; }
			if (e.Current is IEnumerator n) { st.Add(n); continue; }
			wait = e.Current;
			frame = Time.frameCount;
			if (wait is WaitForSeconds w) until = Time.time + w.s;
			return;
		}
	}
}
