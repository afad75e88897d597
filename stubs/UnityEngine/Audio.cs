// Plain stand-in of Unity's audio and WWW file loading for this project (no renderer/physics).
using System;
using System.IO;
using System.Text;

namespace UnityEngine;

public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

public class AudioClip : Object
{
	public int samples, channels, frequency;
	public AudioDataLoadState loadState = AudioDataLoadState.Loaded;
	public float length => frequency > 0 ? (float)samples / frequency : 0;
	public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
		new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
}

public class AudioSource : MonoBehaviour
{
	public AudioClip clip;
	public bool loop, playOnAwake = true;
	public float pitch = 1, volume = 1, time;
	public bool isPlaying { get; private set; }
	public void Play() => isPlaying = clip != null;
	public void Pause() => isPlaying = false;
	public void Stop() => (isPlaying, time) = (false, 0);
	/// <summary>
	/// Plays nothing in this stub; in Unity, it plays the clip once over the source's current
	/// sound.
	/// </summary>
	public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	void OnEnable() { if (playOnAwake) Play(); }
	void OnDisable() => Stop();
	internal void Tick(float dt)
	{
		if (!isPlaying) return;
		time += dt * pitch;
		if (time >= clip.length)
		{
			if (loop && clip.length > 0) time %= clip.length; else Stop();
		}
	}
}

public class WWW : IDisposable
{
	public string url, error;
	public byte[] bytes;
	int f = Time.frameCount;
	public bool isDone => Time.frameCount > f;

	public WWW(string url)
	{
		this.url = url;
		try { bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url); }
		catch (Exception e) { error = e.Message; }
	}

	public void Dispose() => bytes = null;

	/// <summary>
	/// Only an uncompressed PCM WAV gives a Loaded clip here; any other format comes back Failed,
	/// whereas Unity's WWW also decodes compressed audio.
	/// </summary>
	public AudioClip GetAudioClip()
	{
		var c = new AudioClip { name = Path.GetFileNameWithoutExtension(url), loadState = AudioDataLoadState.Failed };
		try
		{
			var b = bytes;
			int bits = 0;
			string Id(int i) => Encoding.ASCII.GetString(b, i, 4);
			if (Id(0) != "RIFF" || Id(8) != "WAVE") return c;
			for (int i = 12, n; (n = BitConverter.ToInt32(b, i + 4)) >= 0; i += 8 + n + (n & 1))
			{
				if (Id(i) == "fmt " && BitConverter.ToInt16(b, i + 8) == 1)
					(c.channels, c.frequency, bits) = (BitConverter.ToInt16(b, i + 10), BitConverter.ToInt32(b, i + 12), BitConverter.ToInt16(b, i + 22));
				if (Id(i) == "data" && c.channels > 0 && bits >= 8)
				{
					c.samples = n / (c.channels * (bits / 8));
					c.loadState = AudioDataLoadState.Loaded;
					break;
				}
			}
		}
		catch (Exception) { }
		return c;
	}
}
