// The host's part that Unity's editor and scene files do for this game: builds the kept singletons,
// the "Home", "GamePlay" and "Notifications" scenes and the popup prefabs in code, with the fields and
// child names the scripts use, and wires every button to its handler (a persistent call, as a scene
// would). EndRun stands in for the ball-and-tiles play, which is not in this code.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UTNotifications;

public static class Scenes
{
	/// <summary>
	/// Parents with worldPositionStays false so the child keeps its local layout, then sets the
	/// active state; a null parent leaves a root object.
	/// </summary>
	static GameObject Go(string name, Transform parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent, false);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Each component gets its own named child, so every script, label and button has a distinct
	/// path in the printed screen.
	/// </summary>
	static T Add<T>(Transform parent, string name, bool active = true) where T : Component
	{
		return Go(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// The default empty text keeps the label out of Program's screen listing, which skips empty
	/// texts, until a script fills it.
	/// </summary>
	static Text Label(Transform parent, string name, string text = "", bool active = true)
	{
		var t = Add<Text>(parent, name, active);
		t.text = text;
		return t;
	}

	/// <summary>
	/// The click goes through Host.Wire to the named method on target with args, e.g. Btn(menu,
	/// "Tips", home, "ShowTips", 1) wires ShowTips with 1.
	/// </summary>
	static Button Btn(Transform parent, string name, Object target, string method, params object[] args)
	{
		var b = Add<Button>(parent, name);
		Host.Wire(b, target, method, args);
		return b;
	}

	/// <summary>
	/// One placeholder sprite per index, named name plus index: Sprites("bg", 4) gives bg0 to bg3.
	/// </summary>
	static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	/// <summary>Registers the scenes and prefabs and creates the kept singletons.</summary>
	public static void Setup()
	{
		// These singletons are built inside Host.Build. Each of them whose Awake is shown stores
		// itself in a static instance and calls DontDestroyOnLoad, so it outlives scene loads.
		Host.Build(() =>
		{
			Go("Configuration").AddComponent<Configuration>();
			Go("CoreData").AddComponent<CoreData>();
			Go("RemoteFilesData").AddComponent<RemoteFilesData>();
			Go("LocalizationManager").AddComponent<LocalizationManager>();
			Go("SoundManager").AddComponent<SoundManager>();
			Go("AdsManager").AddComponent<AdsManager>();
			Go("AnalyticHelper").AddComponent<AnalyticHelper>();
			Go("CoreUser").AddComponent<CoreUser>();
			Go("SuperpoweredSDK").AddComponent<SuperpoweredSDK>();
		});
		// Each scene is registered by name with its builder; Main loads one of them by its first
		// argument.
		Host.RegisterScene("Home", Home);
		Host.RegisterScene("GamePlay", GamePlay);
		Host.RegisterScene("Notifications", Notifications);
		// Prefabs are registered here, before Main loads any scene, so the Notifications builder
		// can already load "Popup".
		Prefabs();
	}

	/// <summary>
	/// Home and GamePlay each call this, so each scene gets its own Canvas and TopBar with a
	/// Diamond count label and a Score object.
	/// </summary>
	static Transform Canvas()
	{
		var canvas = Go("Canvas").AddComponent<Canvas>().transform;
		var bar = Add<TopBar>(canvas, "TopBar");
		bar.diamond = Go("Diamond", bar.transform);
		bar.diamondText = Label(bar.diamond.transform, "Count");
		bar.score = Go("Score", bar.transform);
		return canvas;
	}

	static void Home()
	{
		var canvas = Canvas();
		var home = Add<HomeManager>(canvas, "Home");
		var h = home.transform;
		home.homeContainer = home.gameObject;
		home.groundMusic = Add<GroundMusic>(h, "Music");
		home.bg1 = Add<Image>(h, "BG1");
		// Only BG1 shows at first; BG2 starts inactive.
		home.bg2 = Add<Image>(h, "BG2", false);
		home.bgs = Sprites("bg", 4);
		home.disk = Add<Image>(h, "Disk");
		home.diskMain = Add<Image>(h, "DiskMain");
		// Three disks, disk0 to disk2, match the range of CoreData.GetSelectedTheme, which returns
		// a song's place modulo 3.
		home.listDisks = Sprites("disk", 3);
		home.songName = Label(h, "SongName");

		var tabs = Go("Tabs", h).transform;
		var songs = Add<SongList>(tabs, "Songs");
		var balls = Add<BallList>(tabs, "BallList", false);
		home.ballList = balls;
		// The tabs are in the same order as the bottom buttons made below: songs, balls,
		// achievements, settings. Only Songs starts active. The last two are plain labels carrying
		// their titles, so they print as text once shown.
		home.contentTabs = new[] { songs.gameObject, balls.gameObject, Label(tabs, "Achievements", "Achievements", false).gameObject, Label(tabs, "Settings", "Settings", false).gameObject };

		// Song list: the row templates and upload buttons sit in the scroll view's content.
		var scroll = Add<ScrollRect>(songs.transform, "ScrollView");
		// The same Content rect is the scroll view's content, which Program's "drag" moves, and
		// the SongList container, so a drag moves the song rows.
		var content = scroll.content = Go("Content", scroll.transform).GetComponent<RectTransform>();
		// Each change of the scroll view calls SongList.ScrollChange, with no extra arguments.
		Host.Wire(scroll.onValueChanged, songs, "ScrollChange");
		songs.container = content;
		songs.upButton = Btn(songs.transform, "Up", songs, "ScrollToTop").gameObject;
		songs.upButton.SetActive(false);
		// The six song rows and the album row are inactive templates in the content. Only Locked
		// gets a Price label, and Album is wired to BuyPackage instead of Click.
		songs.openedItem = Row(content, "Opened", false);
		songs.lockedItem = Row(content, "Locked", true);
		songs.videoItem = Row(content, "Video", false);
		songs.pushItem = Row(content, "Push", false);
		songs.payItem = Row(content, "Pay", false);
		songs.localItem = Row(content, "Local", false);
		songs.stAlbumItem = Row(content, "Album", false, "BuyPackage");
		songs.stAlbumItem.GetComponent<SongItem>().nameText.text = "Album: buy all its songs";
		songs.openedItem.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -60);
		// Button1 to Button3 start hidden, and each passes its own number, 1 to 3, to
		// UploadButton_Click.
		for (int i = 1; i <= 3; i++)
			Btn(content, "Button" + i, songs, "UploadButton_Click", i).gameObject.SetActive(false);
		// Found by name under the content, so this step must follow the loop that creates Button3.
		Label(Go("Icon", content.Find("Button3")).transform, "Text");

		// Ball list: 25 balls, each with its lock and admin id.
		var container = Go("Balls", balls.transform).transform;
		balls.ballContainer = container.gameObject;
		(balls.selected, balls.normal, balls.lockVideo, balls.lockNormal) = (new Sprite { name = "selected" }, new Sprite { name = "normal" }, new Sprite { name = "lockVideo" }, new Sprite { name = "lockNormal" });
		// Makes 25 balls, as many as CoreData.ballGradient holds. Ball i calls Click with i,
		// starts with the normal sprite, and has a Lock image showing lockNormal plus a hidden ID
		// label.
		for (int i = 0; i < 25; i++)
		{
			var ball = Btn(container, "Ball" + i, balls, "Click", i).transform;
			ball.gameObject.AddComponent<Image>().sprite = balls.normal;
			Add<Image>(ball, "Lock").sprite = balls.lockNormal;
			Label(ball, "ID", "", false);
		}
		// Video and Purchase start hidden, and Selected is a plain object rather than a button, so
		// Close is the only ball-list button listed at first.
		balls.videoBtn = Btn(balls.transform, "Video", balls, "PlayVideo").gameObject;
		balls.purchaseBtn = Btn(balls.transform, "Purchase", balls, "PayDiamonds").gameObject;
		balls.priceText = Label(balls.purchaseBtn.transform, "Price");
		balls.selectedBtn = Go("Selected", balls.transform);
		balls.videoBtn.SetActive(false);
		balls.purchaseBtn.SetActive(false);
		Btn(balls.transform, "Close", balls, "Close");

		// This button's component sits on the VideoDiamondBtn's own object and keeps the default
		// type; the Shop's copy is set to FreeVideo.
		var video = Add<VideoDiamondBtn>(h, "VideoDiamond");
		video.diamondBonusText = Label(video.transform, "Text");
		Host.Wire(video.gameObject.AddComponent<Button>(), video, "ShowAds_Click");
		home.videoDiamondButton = video.gameObject;

		var menu = Go("BottomMenu", h).transform;
		// Pairs each method with the name at the same index: Home→ShowHome_Click,
		// Balls→ShowBallList, Achievements→ShowAchievement, Settings→ShowSettings.
		home.bottomButtons = new[] { "ShowHome_Click", "ShowBallList", "ShowAchievement", "ShowSettings" }
			.Select((m, i) => Btn(menu, new[] { "Home", "Balls", "Achievements", "Settings" }[i], home, m).gameObject).ToArray();
		Btn(menu, "Play", home, "Play");
		Btn(menu, "Tips", home, "ShowTips", 1);
		Btn(menu, "DailyGift", home, "ShowDailyGift");
		Btn(menu, "LeaderBoard", home, "ShowLeaderBoard");
		home.adminButton = Btn(menu, "Admin", home, "AdminButton_click").gameObject;
		// The badge is found by the Achievements button's name, so it must come after the bottom
		// buttons are made.
		home.achievementBadge = Go("Badge", menu.Find("Achievements"));
		home.achievementBadgeText = Label(home.achievementBadge.transform, "Count");
		Add<LeaderBoardUI>(canvas, "LeaderBoardUI");
	}

	/// <summary>
	/// Builds an inactive SongItem row whose own Button calls method on the row, Click unless
	/// given. It always has a Name label, and a Price label only when price is true.
	/// </summary>
	static GameObject Row(Transform parent, string name, bool price, string method = "Click")
	{
		var row = Add<SongItem>(parent, name, false);
		Host.Wire(row.gameObject.AddComponent<Button>(), row, method);
		row.nameText = Label(row.transform, "Name");
		if (price)
			row.priceText = Label(row.transform, "Price");
		return row.gameObject;
	}

	/// <summary>
	/// GameController's Start runs GamePrepare, which reads Spawner.s and the gameui, continueui
	/// and gameover fields of UIController.ui. All of these are set on this Game object below.
	/// </summary>
	static void GamePlay()
	{
		var game = Go("Game").transform;
		game.gameObject.AddComponent<GameController>();
		game.gameObject.AddComponent<Spawner>();
		var ball = Add<Ball>(game, "Ball");
		ball.mr = ball.gameObject.AddComponent<MeshRenderer>();
		var ui = game.gameObject.AddComponent<UIController>();
		var canvas = Canvas();

		// Starts inactive; GamePrepare turns it on, and EndRun turns it off.
		var pre = Add<GameUI>(canvas, "GameUI", false);
		Go("bar", pre.transform);
		var hands = Add<HandEffect>(pre.transform, "Hands");
		hands.left = Add<ParticleSystem>(hands.transform, "Left");
		hands.right = Add<ParticleSystem>(hands.transform, "Right");
		pre.handEffect = hands;
		ui.gameui = pre.gameObject;

		var cont = Add<ContinueUI>(canvas, "Continue", false);
		var c = cont.transform;
		cont.continueVideoButton = Add<Button>(Go("VideoSlot", c).transform, "Video");
		cont.continueButtonDiamond = Add<Button>(c, "Diamond");
		cont.priceText = Label(cont.continueButtonDiamond.transform, "Price");
		cont.countDownText = Label(c, "CountDown");
		cont.continueText = Label(c, "Text");
		// An empty array, so the continue screen has no countdown parts.
		cont.countDownParts = new GameObject[0];
		// NoThanks is the only button on the continue screen wired here; Video and Diamond get no
		// handler in this builder.
		Btn(c, "NoThanks", cont, "Cancel");
		ui.continueui = cont.gameObject;

		var res = Add<GameCompletedUI>(canvas, "Results", false);
		var r = res.transform;
		res.menuButton = Btn(r, "Menu", res, "Back");
		res.scoreText = Label(r, "Score");
		res.bestScoreText = Label(r, "Best");
		// The Rank label sits on the Rank button, so the rank text prints under the button's path.
		res.rankText = Label(Btn(r, "Rank", res, "Rank_Click").transform, "Text");
		res.songName = Label(r, "SongName");
		var box = Go("DiamondBox", r).transform;
		res.diamondText = Label(box, "Count");
		res.diamondIcon = Go("Icon", box);
		res.x2Diamond = Btn(r, "X2", res, "X2Diamond_Click").gameObject;
		var bottom = Go("BottomMenu", r).transform;
		res.replayButton = Btn(bottom, "Replay", res, "Replay");
		res.shareButton = Btn(bottom, "Share", res, "Share");

		// The song offer is itself a button to NextSong_Click, with Play, Video and Purchase
		// children and name, price and description labels the results script fills.
		var song = Btn(r, "UnlockSong", res, "NextSong_Click").transform;
		res.unlockSong = song.gameObject;
		res.unlockSongPlay = Go("Play", song);
		res.unlockVideo = Go("Video", song);
		res.unlockPurchase = Go("Purchase", song);
		res.unlockSongName = Label(song, "Name");
		res.unlockSongPrice = Label(Go("PriceBox", song).transform, "Price");
		res.unlockSongDesc = Label(song, "Desc");
		// The ball offer calls NextBall_Click. Its Play, Purchase and Video children and the Ball
		// renderer are not stored in any field.
		var offer = Btn(r, "UnlockBall", res, "NextBall_Click").transform;
		res.unlockBall = offer.gameObject;
		var btn = Go("Btn", offer).transform;
		Go("Play", btn);
		Label(Go("Purchase", btn).transform, "Text");
		Go("Video", btn);
		Add<MeshRenderer>(Go("Container", offer).transform, "Ball");
		// The three stars and their explosion start hidden.
		res.star1 = Go("Star1", r, false);
		res.star2 = Go("Star2", r, false);
		res.star3 = Go("Star3", r, false);
		res.starExplo = Go("StarExplo", r, false);
		ui.gameover = res.gameObject;
	}

	/// <summary>What the play would do at a run's end: its outcome, then the continue screen (failed) or the results screen.</summary>
	public static void EndRun(int score, int diamond, int stars, bool failed)
	{
		// Needs a GamePlay scene: Program calls this only when GameController.controller is set,
		// and Ball.b comes from that scene's ball. For "finish 120 5 2", score is 120, diamond 5,
		// stars 2 and endlessMode 1, and the Results screen shows.
		var c = GameController.controller;
		(c.score, c.diamond, c.stars) = (score, diamond, stars);
		Ball.b.endlessMode = failed ? 0 : 1;
		UIController.ui.gameui.SetActive(false);
		(failed ? UIController.ui.continueui : UIController.ui.gameover).SetActive(true);
	}

	/// <summary>The notification sample: "More" opens a menu that turns "Notify" off and on; "Notify" schedules a notification.</summary>
	static void Notifications()
	{
		// This scene has a Canvas and Panel only, with no TopBar.
		var panel = Go("Panel", Go("Canvas").AddComponent<Canvas>().transform).transform;
		var more = Add<MoreButton>(panel, "More");
		var notify = Add<Button>(panel, "Notify");
		notify.gameObject.AddComponent<ButtonHelper>();
		Label(notify.transform, "Text", "Notify");
		// Added as a listener in code rather than through Host.Wire.
		notify.onClick.AddListener(() => Manager.Instance.ScheduleNotification(10, "Notify", "A local notification", 1));
		more.PopupPrefab = Resources.Load<GameObject>("Popup");
		// Turning interactable off drops Notify from Program's button list, which lists only
		// interactable buttons, until "Enable Notify" turns it back on.
		more.MenuItems = new[]
		{
			new MoreButton.PopupMenuItem("Disable Notify", () => notify.interactable = false),
			new MoreButton.PopupMenuItem("Enable Notify", () => notify.interactable = true),
		};
	}

	/// <summary>Registers a popup prefab: its root holds the popup's script, then fill adds its parts, then its closing button.</summary>
	static void Popup<T>(string name, System.Action<T> fill, string close = "Close") where T : MonoBehaviour
	{
		// The closing button's name is also the method it calls, "Close" unless given. It is added
		// after fill, so it comes last among the popup's children.
		Host.RegisterPrefab(name, () =>
		{
			var popup = Go(name).AddComponent<T>();
			fill(popup);
			Btn(popup.transform, close, popup, close);
			return popup.gameObject;
		});
	}

	static void Prefabs()
	{
		Host.RegisterPrefab("Popup", () =>
		{
			var popup = Go("Popup").AddComponent<UTNotifications.Popup>();
			// The inactive Item button with its Text label is the menu item template.
			popup.itemTemplate = Add<Button>(popup.transform, "Item", false);
			Label(popup.itemTemplate.transform, "Text");
			return popup.gameObject;
		});
		Popup<Shop>("Shop", shop =>
		{
			shop.needMoreText = Label(shop.transform, "NeedMore", "", false);
			var video = Add<VideoDiamondBtn>(shop.transform, "Video");
			video.type = VideoDiamondBtn.Type.FreeVideo;
			video.diamondBonusText = Label(video.transform, "Text");
			Host.Wire(video.gameObject.AddComponent<Button>(), video, "ShowAds_Click");
		});
		Popup<Tips>("Tips", tips => tips.styles = Enumerable.Range(0, 3).Select(i => Label(tips.transform, "Style" + i, "Tip " + i).gameObject).ToArray());
		Popup<DevInfo>("DevInfo", dev => dev.info = Label(dev.transform, "Info"));
		// The closing button here is named Claim and calls DailyGift.Claim, which pays the day's
		// gift and destroys the popup.
		Popup<DailyGift>("DailyGift", gift => gift.rewardText = Label(gift.transform, "Reward"), "Claim");
		Popup<RateUs>("RateUs", rate => Label(rate.transform, "Text", "Enjoying the game? Rate us!"));
		Popup<BoardManager>("LeaderBoard", board =>
		{
			board.boardText = Label(board.transform, "Board");
			board.scoreText = Label(board.transform, "Score");
		});
		Popup<UnlockPushSong>("UnlockPushSong", push => push.songName = Label(push.transform, "SongName"));
		Popup<PermissionNeeded>("PermissionNeeded", perm =>
		{
			Label(perm.transform, "Text", "Allow access to your music files.");
			Btn(perm.transform, "OK", perm, "OK");
		});
		Popup<FileSelector>("FileSelector", files =>
		{
			// Inactive: SongList shows it once the permission is there.
			files.gameObject.SetActive(false);
			// The inactive File row sits under Files; FileSelector.Awake clones it into that same
			// parent once for each audio file.
			files.rowTemplate = Add<Button>(Go("Files", files.transform).transform, "File", false).gameObject;
			Label(files.rowTemplate.transform, "Text");
		});
	}
}
