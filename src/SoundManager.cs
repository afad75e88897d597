/*
 * Survives scene loads and plays four generated clips through one AudioSource that it adds to its
 * own object; each Play method fires its clip with PlayOneShot, so sounds overlap rather than cut
 * each other off.
 */
using UnityEngine;

// Sound effects: no art ships here, so the clips are blank.
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	AudioSource source;
	AudioClip button, select, completed, star;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		source = gameObject.AddComponent<AudioSource>();
		// 4410 samples at 44100 Hz is a tenth of a second; the completed clip lasts one second.
		button = AudioClip.Create("button", 4410, 1, 44100, false);
		select = AudioClip.Create("select", 4410, 1, 44100, false);
		completed = AudioClip.Create("completed", 44100, 1, 44100, false);
		star = AudioClip.Create("star", 4410, 1, 44100, false);
	}

	public void PlayGameButton()
	{
		source.PlayOneShot(button);
	}

	public void PlaySelect()
	{
		source.PlayOneShot(select);
	}

	public void PlayGameCompleted()
	{
		source.PlayOneShot(completed);
	}

	public void PlayStar()
	{
		source.PlayOneShot(star);
	}
}
