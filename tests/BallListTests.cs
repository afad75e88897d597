/*
 * Drives the ball list tab of the Home scene with button clicks and checks its lock icons,
 * sprites, price and three ways to play a ball: unlock it by video, buy it with diamonds, or pick
 * one already owned. Every test starts from Play's fresh state, either directly or through
 * Play.Home. The helpers read the list instance, a ball's transform and the Image sprite on a ball
 * or on one of its named children, and a non-null GameController.controller shows that the game
 * started.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
public class BallListTests
{
	static BallList L => BallList.instance;
	static Transform B(int i) => L.balls[i].transform;
	static Sprite S(int i, string c = "") => (c == "" ? B(i) : B(i).Find(c)).GetComponent<Image>().sprite;
	const string P = "Canvas/Home/Tabs/BallList/";
	static void Open() { Play.Home(); Play.Click("Canvas/Home/BottomMenu/Balls"); }
	[Fact]
	public void OpenShowsLocksThenVideoBallOpensAndPlays()
	{
		Play.Fresh();
		Configuration.admin = true;
		// Ball 3 is marked owned in PlayerPrefs before the scene loads, so the list shows it
		// unlocked and normal while ball 0 stays selected.
		PlayerPrefs.SetInt("ball_3", 1);
		Host.LoadScene("Home");
		Host.Frame();
		Play.Click("Canvas/Home/BottomMenu/Balls");
		Assert.False(B(0).Find("Lock").gameObject.activeSelf || B(3).Find("Lock").gameObject.activeSelf);
		Assert.Equal(new[] { L.selected, L.normal, L.lockNormal, L.lockVideo }, new[] { S(0), S(3), S(1, "Lock"), S(6, "Lock") });
		Assert.Equal("7", B(7).Find("ID").GetComponent<Text>().text);
		Assert.Equal("200", L.priceText.text);
		Play.Click(P + "Balls/Ball6");
		Assert.True(Play.Shown(P + "Video") && !Play.Shown(P + "Purchase"));
		Play.Click(P + "Video");
		Assert.True(CoreData.IsOpenBall(6));
		Assert.Equal(100, CoreData.instance.GetDiamonds());
		Assert.True(GameController.controller != null);
	}
	[Fact]
	public void PayChargesOnceOrAsksForMore()
	{
		Open();
		Play.Click(P + "Balls/Ball1");
		Assert.True(Play.Shown(P + "Purchase") && !Play.Shown(P + "Video"));
		Play.Click(P + "Purchase");
		Assert.True(Shop.instance.IsNeedMore());
		Assert.False(CoreData.IsOpenBall(1));
		// With 100 diamonds the price of 200 is refused, but at 70 the purchase goes through and
		// leaves 100 - 70 = 30.
		RemoteCfg.values[RemoteCfg.Key.Price_Ball] = "70";
		Play.Click(P + "Purchase");
		Assert.True(CoreData.IsOpenBall(1));
		Assert.Equal(30, CoreData.instance.GetDiamonds());
		Assert.True(GameController.controller != null);
	}
	[Fact]
	public void OwnedBallSavesThenPlaysAndCloseGoesHome()
	{
		Open();
		Assert.True(CoreData.IsOpenBall(0) && !CoreData.IsOpenBall(1));
		CoreData.SetOpenBall(3);
		Play.Click(P + "Balls/Ball3");
		Assert.Equal(3, CoreData.GetSelectedBall());
		Assert.True(HomeManager.instance != null);
		Play.Click(P + "Close");
		Assert.False(L.gameObject.activeSelf);
		Assert.True(HomeManager.instance.contentTabs[0].activeSelf);
		Play.Click("Canvas/Home/BottomMenu/Balls");
		Assert.Equal(new[] { L.normal, L.selected }, new[] { S(0), S(3) });
		Play.Click(P + "Balls/Ball3");
		Assert.True(GameController.controller != null);
	}
}
