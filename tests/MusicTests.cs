/*
 * Tests the music player on the Home scene. Only one SuperpoweredSDK survives, position and speed
 * advance with frames, and a missing file leaves the player not ready. Pressing Play stops the
 * music, beat strings parse to a tempo and an offset, and timed fades move the volume over their
 * durations.
 */
using UnityEngine;
using Xunit;
public class MusicTests
{
	static SuperpoweredSDK M => SuperpoweredSDK.instance;
	[Fact]
	public void HomeMusicLoadsPlaysAndStopsOnPlay()
	{
		Play.Home();
		var m = M;
		GameObject extra = null;
		Host.Build(() => extra = new GameObject("Second").AddComponent<SuperpoweredSDK>().gameObject);
		// A second SuperpoweredSDK built on a new object is removed at once, and the first
		// instance stays in place.
		Assert.True(extra == null);
		Host.Frame();
		Assert.True(M.IsPlaying() && M.IsReady());
		M.UpdateMusicLength();
		Assert.Equal(1f, M.musicLength);
		M.SetPosition(0.1f);
		// Three frames of 1/30 s move the position from 0.1 to 0.2 on a track whose length is 1.
		Host.Frame(3);
		Assert.Equal(0.2f, M.GetPosition(), 3);
		M.SetSpeed(5);
		Host.Frame(3);
		Assert.Equal(0.5f, M.GetPosition(), 3);
		M.SetPosition(0.7f, true);
		Host.Frame();
		Assert.False(M.IsPlaying());
		Assert.Equal(0.7f, M.GetPosition());
		M.SetPosition(0.5f);
		Assert.True(M.IsPlaying());
		M.PauseMusic();
		M.LoadMusic(Application.streamingAssetsPath + "/home.wav", true);
		Host.Frame(2);
		Assert.True(M.IsPlaying());
		M.LoadMusic("/nowhere.wav");
		Host.Frame(3);
		Assert.False(M.IsReady());
		Play.Click("Canvas/Home/BottomMenu/Play");
		Assert.Same(m, M);
		Assert.False(M.IsPlaying());
	}
	static bool N(float a, float b) => System.Math.Abs(a - b) < 1e-4;
	[Fact]
	public void ParseBPMKeepsTheFirstBeatWithinABeat()
	{
		Play.Home();
		Assert.Equal(new[] { 120f, 0.4175f }, M.ParseBPM("120|500"), N);
		Assert.Equal(new[] { 60f, 0.935f }, M.ParseBPM("60|100"), N);
		// An empty or non-numeric string gives the defaults of 100 and 0.
		Assert.Equal(new[] { 100f, 0f }, M.ParseBPM(""));
		Assert.Equal(new[] { 100f, 0f }, M.ParseBPM("x|500"));
	}
	[Fact]
	public void FadesRunOverTheirTime()
	{
		Play.Home();
		Host.Frame();
		M.SmoothPause(1);
		Host.Run(0.5f);
		Assert.InRange(M.GetVolume(), 0.3f, 0.7f);
		Assert.True(M.IsPlaying());
		Host.Run(0.6f);
		Assert.Equal(0f, M.GetVolume());
		Assert.False(M.IsPlaying());
		Assert.Equal(0f, M.GetPosition());
		M.SmoothPlay(2);
		Assert.True(M.IsPlaying());
		Host.Run(1);
		Assert.InRange(M.GetVolume(), 0.3f, 0.7f);
		Host.Run(1.1f);
		Assert.Equal(1f, M.GetVolume());
	}
}
