/*
 * Checks the pre-play part of the GamePlay scene: the bar position, the song handed to Spawner,
 * the hand particle effects starting on the third frame and stopping when the game UI hides, and
 * GamePrepare resetting the run's counters.
 */
using UnityEngine;
using Xunit;

public class PrePlayTests
{
	[Fact]
	public void PrePlayShowsBarStartsHandsThenPlays()
	{
		Play.Game();
		var c = GameController.controller;
		var ui = UIController.ui.gameui;
		var h = ui.GetComponent<GameUI>().handEffect;
		Assert.Equal(200f, ui.transform.Find("bar").localPosition.y);
		Assert.Same(CoreData.instance.GetCurrentSong(), Spawner.s.song);
		Host.Frame(2);
		Assert.False(h.left.isPlaying || h.right.isPlaying);
		Host.Frame();
		Assert.True(h.left.isPlaying && h.right.isPlaying);
		Assert.Equal(0f, AnalyticHelper.instance.playDuration);
		ui.SetActive(false);
		Assert.False(h.left.isPlaying || h.right.isPlaying);
		Host.Frame();
		Assert.True(AnalyticHelper.instance.playDuration > 0);
		(c.score, c.diamond, c.stars, c.perfectCountMax, c.replayCount) = (9, 9, 9, 9, 9);
		AdNetwork.bannerShown = true;
		c.GamePrepare();
		Assert.Equal(0, c.score + c.diamond + c.stars + c.perfectCountMax + c.replayCount);
		Assert.True(ui.activeSelf);
		// With a banner shown, the bar sits at 240 instead of 200.
		Assert.Equal(240f, ui.transform.Find("bar").localPosition.y);
	}

	[Fact]
	public void OnlyTheHandOppositeTheMoveEmits()
	{
		Play.Game();
		var h = UIController.ui.gameui.GetComponent<GameUI>().handEffect;
		Host.Run(0.2f);
		(float, float) Move(float dx)
		{
			h.transform.position += new Vector3(dx, 0, 0);
			Host.Frame();
			return (h.left.emission.rateOverTime.constant, h.right.emission.rateOverTime.constant);
		}
		// A move right gives the right hand a rate of 1.8 and the left 0, while no move or a move
		// left gives the reverse; once the left hand is stopped, a move right leaves the rates as
		// they were.
		Assert.Equal((0f, 1.8f), Move(1));
		Assert.Equal((1.8f, 0f), Move(0));
		Assert.Equal((0f, 1.8f), Move(1));
		Assert.Equal((1.8f, 0f), Move(-2));
		h.left.Stop();
		Assert.Equal((1.8f, 0f), Move(3));
	}
}
