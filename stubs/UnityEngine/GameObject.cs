// Plain stand-in of Unity's GameObject, Component and Transform for this project (no renderer/physics).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class GameObject : Object
{
	internal List<Component> comps = new();
	internal List<GameObject> kids = new();
	internal GameObject up;
	internal bool self = true, asset, kept, gone;
	public Transform transform { get; }

	public GameObject(string name = "New Game Object")
	{
		this.name = name;
		asset = Host.assetMode > 0;
		if (!asset) Host.roots.Add(this);
		// Every object gets a RectTransform here; Unity gives a plain Transform unless the object
		// is UI.
		transform = (Transform)Attach(new RectTransform());
	}

	public bool activeSelf => self;
	public bool activeInHierarchy => self && !gone && !asset && ((object)up == null || up.activeInHierarchy);
	public void SetActive(bool value) { if (self != value) { self = value; Host.Sync(this); } }

	internal Component Attach(Component c)
	{
		c.go = this;
		comps.Add(c);
		if (c is MonoBehaviour m && !asset) Host.mbs.Add(m);
		return c;
	}
	internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(kids.ToArray().SelectMany(k => k.Tree()));

	public Component AddComponent(Type type)
	{
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!comps.Any(r.m_Type0.IsInstanceOfType)) AddComponent(r.m_Type0);
		var c = Attach((Component)Activator.CreateInstance(type, true));
		Host.Sync(this);
		return c;
	}
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	public T GetComponentInChildren<T>()
	{
		foreach (var g in Tree()) if (g.activeInHierarchy) foreach (var c in g.comps) if (c is T t) return t;
		return default;
	}
	public T GetComponentInParent<T>()
	{
		for (var g = this; g != null; g = g.up) foreach (var c in g.comps) if (c is T t) return t;
		return default;
	}
}

public class Component : Object
{
	internal GameObject go;
	public GameObject gameObject => go;
	public Transform transform => go.transform;
	public override string name { get => go.name; set => go.name = value; }
	public T GetComponent<T>() => go.GetComponent<T>();
	public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
	public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
}

public class Behaviour : Component { }

public class Transform : Component
{
	public Vector3 localPosition, localScale = Vector3.one;
	public Transform parent { get => go.up?.transform; set => SetParent(value); }
	public int childCount => go.kids.Count;
	public Transform GetChild(int index) => go.kids[index].transform;
	/// <summary>
	/// World position here is the plain sum of local positions up the parent chain, ignoring the
	/// parents' rotation and scale, which Unity applies.
	/// </summary>
	public Vector3 position
	{
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}

	public void SetParent(Transform p, bool worldPositionStays = true)
	{
		var w = position;
		(go.up?.kids ?? Host.roots).Remove(go);
		go.up = p?.go;
		if (go.up != null) go.up.kids.Add(go);
		else if (!go.asset) Host.roots.Add(go);
		if (worldPositionStays) position = w;
		Host.Sync(go);
	}
	public void SetAsLastSibling()
	{
		var l = go.up?.kids ?? Host.roots;
		if (l.Remove(go)) l.Add(go);
	}
	public Transform Find(string n)
	{
		var t = this;
		foreach (var s in n.Split('/'))
			if ((t = t.go.kids.FirstOrDefault(k => k.name == s)?.transform) == null) return null;
		return t;
	}
}

public class RectTransform : Transform
{
	public enum Axis { Horizontal, Vertical }
	public Vector2 sizeDelta;
	/// <summary>
	/// This is just localPosition here; in Unity it is measured from the anchors' reference point,
	/// so the two differ with other anchors or pivots.
	/// </summary>
	public Vector2 anchoredPosition
	{
		get => localPosition;
		set => localPosition = new Vector3(value.x, value.y, localPosition.z);
	}
	public void SetSizeWithCurrentAnchors(Axis axis, float size)
	{
		if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
	}
}
