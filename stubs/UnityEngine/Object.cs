// Plain stand-in of Unity's Object for this project (no renderer/physics).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
#pragma warning disable 660, 661

namespace UnityEngine;

public class Object
{
	internal bool dead;
	public virtual string name { get; set; }

	public static bool operator ==(Object a, Object b)
	{
		bool x = (object)a == null || a.dead, y = (object)b == null || b.dead;
		return x || y ? x && y : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => o != null;

	/// <summary>
	/// Destruction takes effect at once here: the destroyed objects compare equal to null as soon
	/// as this returns, whereas Unity delays the destruction until after the current update loop.
	/// </summary>
	public static void Destroy(Object o)
	{
		var g = o as GameObject;
		if (o == null || o is Transform || g?.gone == true) return;
		var gs = g?.Tree().ToList() ?? new();
		gs.ForEach(x => x.gone = true);
		var cs = g == null ? new() { o } : gs.SelectMany(x => x.comps).Concat<Object>(gs).ToList();
		var ms = cs.OfType<MonoBehaviour>().ToList();
		foreach (var m in ms) m.Off();
		foreach (var m in ms) if (m.woke) m.Call("OnDestroy");
		if (o is Component c) c.go.comps.Remove(c);
		else if (g != null) (g.up?.kids ?? Host.roots).Remove(g);
		foreach (var x in cs) x.dead = true;
		Host.mbs.RemoveAll(m => m.dead);
	}

	public static T Instantiate<T>(T original, Transform parent = null, bool worldPositionStays = false) where T : Object
	{
		var s = original as GameObject ?? (original as Component)?.go;
		if ((object)s == null)
		{
			var x = (Object)original.MemberwiseClone();
			x.name = original.name + "(Clone)";
			return (T)x;
		}
		var map = new Dictionary<Object, Object>();
		Host.defer++;
		var r = Copy(s, null, map);
		r.name = s.name + "(Clone)";
		foreach (var p in map) if (p.Key is Component a)
			for (var t = a.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Host.BF | BindingFlags.DeclaredOnly))
					f.SetValue(p.Value, Map(f.GetValue(a), map));
		if (parent != null) r.transform.SetParent(parent, worldPositionStays);
		Host.defer--;
		Host.Sync(r);
		return (T)(original is GameObject ? r : map[original]);
	}

	static GameObject Copy(GameObject s, GameObject p, Dictionary<Object, Object> map)
	{
		var d = new GameObject(s.name) { self = s.self };
		map[s] = d;
		map[s.transform] = d.transform;
		if (p != null) d.transform.SetParent(p.transform, false);
		foreach (var c in s.comps) if (!(c is Transform)) map[c] = d.Attach((Component)Activator.CreateInstance(c.GetType(), true));
		foreach (var k in s.kids) Copy(k, d, map);
		return d;
	}

	static object Map(object v, Dictionary<Object, Object> m)
	{
		if (v is Object o) return m.TryGetValue(o, out var r) ? r : o;
		if (v is UnityEvent e) return e.Copy(x => Map(x, m));
		if (v is Array a)
		{
			a = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(Map(a.GetValue(i), m), i);
			return a;
		}
		if (v is IList l && v.GetType().IsGenericType)
		{
			var n = (IList)Activator.CreateInstance(v.GetType());
			foreach (var x in l) n.Add(Map(x, m));
			return n;
		}
		return v;
	}

	public static T FindObjectOfType<T>() where T : Object
	{
		foreach (var c in Host.All<Component>()) if (c is T t && c.gameObject.activeInHierarchy) return t;
		return null;
	}

	public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).go).kept = true;
}

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
	public Type m_Type0;
	public RequireComponent(Type type) { m_Type0 = type; }
}
