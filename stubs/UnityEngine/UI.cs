// Plain stand-in of Unity's UI (Text, Image, Button, ScrollRect), UnityEvent and SceneManager for this project (no renderer/physics).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> ls = new();
		internal List<(Object t, string m, object[] a)> calls = new();
		public void AddListener(UnityAction call) => ls.Add(call);
		public void Invoke()
		{
			foreach (var (t, m, a) in calls.ToArray()) if (t != null) Host.Send(t, m, a);
			foreach (var l in ls.ToArray()) l();
		}
		internal UnityEvent Copy(Func<object, object> f) => new() { calls = calls.ConvertAll(c => ((Object)f(c.t), c.m, Array.ConvertAll(c.a, x => f(x)))) };
	}

	// An event with a value; its persistent calls take their own arguments (none for a handler such as SongList.ScrollChange).
	public class UnityEvent<T0> : UnityEvent
	{
		public void Invoke(T0 arg0) => Invoke();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Host.pending = sceneName;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		internal float alpha = 1;
		IEnumerator fade;
		public CanvasRenderer canvasRenderer => new() { g = this };

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			if (fade != null) StopCoroutine(fade);
			if (duration > 0 && gameObject.activeInHierarchy) StartCoroutine(fade = Fade(this.alpha, alpha, duration));
			else this.alpha = alpha;
		}
		IEnumerator Fade(float a, float b, float d)
		{
			for (float t = 0; t < d;)
			{
				alpha = Mathf.Lerp(a, b, (t += Time.deltaTime) / d);
				yield return null;
			}
		}
	}

	public class Text : Graphic
	{
		public string text = "";
		public Text() { color = new Color(0.196f, 0.196f, 0.196f); }
	}

	public class Image : Graphic { public Sprite sprite; }

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new();
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public UnityEvent<Vector2> onValueChanged = new();
		Vector2 prev;

		public void StopMovement() { }

		// As Unity, once in a frame in which the content moved; the value is the content's position (no viewport here).
		void LateUpdate()
		{
			if (content == null || (content.anchoredPosition.x == prev.x && content.anchoredPosition.y == prev.y)) return;
			prev = content.anchoredPosition;
			onValueChanged.Invoke(prev);
		}
	}
}
