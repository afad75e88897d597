/*
 * Builds and maintains a vertically scrolled song list and handles the actions on its rows.
 * BuidListNew lays rows out top to bottom in this order: an optional album row, the upload-button
 * slot, local songs, then remote songs. PlaceItem places each row one itemHeight below the last,
 * using the running positionY. Rows are kept in items and localItems, keyed by song path, so a
 * rebuild can reuse remote rows. Purchase callbacks and OpenSong unlock songs through CoreData and
 * swap a locked row for an open one, while the upload buttons lead through a storage permission
 * check to a file selector popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UTNotifications;


public class SongList : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so the static purchase callbacks can reach the live list; they check it for
	/// null first.
	/// </summary>
	public static SongList instance;
	public RectTransform container;
	public GameObject openedItem;
	public GameObject upButton;
	public GameObject lockedItem;
	public GameObject videoItem;
	public GameObject pushItem;
	public GameObject payItem;
	public GameObject stAlbumItem;
	[HideInInspector]
	public Transform currentTransform;
	public GameObject localItem;

	/// <summary>
	/// Running vertical offset of the next row during a rebuild; it is reset to 0 at each rebuild.
	/// </summary>
	private float positionY = 0;
	/// <summary>
	/// Anchored y of the openedItem template, read in Start; every row is placed relative to it.
	/// </summary>
	private float startY;
	private Item importingSong;
	/// <summary>
	/// Remote song rows keyed by item path; entries survive rebuilds so rows whose type is
	/// unchanged are reused.
	/// </summary>
	public Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();
	public Dictionary<string, GameObject> localItems = new Dictionary<string, GameObject>();

	/// <summary>
	/// Number of local songs that may be added with the free button before the other upload options
	/// apply.
	/// </summary>
	public static int freeAdding = 1;
	public static float itemHeight = 101f;
	/// <summary>
	/// Song path set before a single-song purchase; ShopPaySingleCompleted unlocks it.
	/// </summary>
	public static string paySongID = string.Empty;
	[HideInInspector]
	public int buttonType = 0;
	public Sprite xmasBg;
	public Sprite stBg;

	GameObject button1, button2, button3;

	const string STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		startY = openedItem.GetComponent<RectTransform> ().anchoredPosition.y;
		// The three upload buttons are siblings of the local-song template and share one row slot.
		button1 = localItem.transform.parent.Find ("Button1").gameObject;
		button2 = localItem.transform.parent.Find ("Button2").gameObject;
		button3 = localItem.transform.parent.Find ("Button3").gameObject;
		Util.UpdateBannerContent (transform);
		BuidListNew();
	}

	public static void ShopPaySingleCompleted()
	{
		// Nothing is unlocked unless the pending ID names a known remote song.
		if (!String.IsNullOrEmpty(paySongID) && RemoteFilesData.instance.songList.ContainsKey(paySongID)) {
			CoreData.instance.SetOpenSong(paySongID, 0, true);
		} else {
			return;
		}
		// The row is swapped only when the list exists and still holds a live row for that song.
		if (instance != null && instance.items.ContainsKey(paySongID) && instance.items[paySongID] != null) {
			instance.OpenSong(instance.items[paySongID].transform, 0);
		}
	}

	public static void ShopPayPackageCompleted()
	{
		
		// Every grouped song whose type is PAY is unlocked at price 0, then the whole list is
		// rebuilt so each row picks up its new template.
		foreach (Item item in RemoteFilesData.instance.songList.Values) {
			if (!String.IsNullOrEmpty (item.group)) {
				SONGTYPE type = CoreData.GetSongType (item.path, item.type);
				if (type == SONGTYPE.PAY) {
					CoreData.instance.SetOpenSong (item.path, 0, true);
				}
			}
		}

		if (instance != null) {
			instance.BuidListNew();
		}
	}

	/// <summary>
	/// Destroys every row and empties both song lists; the keys in items remain but point at
	/// destroyed objects, which Unity's null comparison in BuidListNew treats as missing.
	/// </summary>
	public void ClearAllItems() {
		foreach (GameObject item in localItems.Values) {
			Destroy(item);
		}
        foreach (GameObject item in items.Values)
        {
            Destroy(item);
        }
        RemoteFilesData.instance.songList.Clear ();
        RemoteFilesData.instance.localSongList.Clear ();
    }


    //new List, used for Xmas Event
    public void BuidListNew()
    {
        // Scrolls back to the top and restarts layout from offset 0.
        container.anchoredPosition = Vector2.zero;
        positionY = 0;

        bool isXmasList = false;
        // isXmasList ends true only when at least one grouped song exists and none of them is
        // OPEN; the first OPEN grouped song forces false and stops the scan.
        foreach (Item item in RemoteFilesData.instance.songList.Values)
        {
            if (!String.IsNullOrEmpty(item.group))
            {
                SONGTYPE type = CoreData.GetSongType(item.path, item.type);

                if(type== SONGTYPE.OPEN)
                {
                    isXmasList = false;
                    break;
                }
                else
                {
                    isXmasList = true;
                }
            }
        }

        if(isXmasList == true)
        {
            //if is XmasList, than set the album item (upper one)
            PlaceItem(stAlbumItem, positionY);
            positionY += itemHeight;
        }
        else
        {
            stAlbumItem.SetActive(false);
        }

        Dictionary<string, Item> songs = RemoteFilesData.instance.localSongList;
        // Local rows are always rebuilt from scratch, unlike remote rows.
        foreach (GameObject item in localItems.Values)
        {
            Destroy(item);
        }
        localItems.Clear();
        // Places the upload-button slot before the local songs and advances positionY by one row.
        ShowUploadButton();

        foreach (Item item in songs.Values)
        {
            SONGTYPE type = CoreData.GetSongType(item.path, item.type);
            GameObject go = Instantiate(localItem);
            go.GetComponent<SongItem>().SetSong(type, item);
            go.transform.SetParent(openedItem.transform.parent, false);
            //show window and set window position
            PlaceItem(go, positionY);
            localItems[item.path] = go;
            positionY += itemHeight;
        }

        // show all song and calculation position y
        songs = RemoteFilesData.instance.songList;
        bool schedulePush = false;
        string firstOpenTime = PlayerPrefs.GetString("first_open_time");
        string appName = Application.productName;
        string message = LocalizationManager.instance.GetLocalizedValue("PUSH_5");
        bool scheduleNotification = false;

        // On first launch the launch time is stored and notification 5 is scheduled
        // PushNewSongDate days ahead; a value of 2 gives 1*24*3600*2 = 172800 seconds.
        if (String.IsNullOrEmpty(firstOpenTime))
        {
            PlayerPrefs.SetString("first_open_time", DateTime.Now.ToString());
            Manager.Instance.ScheduleNotification((int)(1 * 24 * 3600 * RemoteCfg.GetFloat(RemoteCfg.Key.PushNewSongDate)), appName, message, 5);
        }
        else if (DateTime.Parse(firstOpenTime) < DateTime.Now.AddHours(-1 * 24 * RemoteCfg.GetFloat(RemoteCfg.Key.PushNewSongDate)))
        {
            // Once the stored time is older than PushNewSongDate days, this rebuild may reveal one
            // hidden song and reschedule the notification.
            schedulePush = true;
            scheduleNotification = true;
        }
        foreach (Item item in songs.Values)
        {
            SONGTYPE type = CoreData.GetSongType(item.path, item.type);
            // With a pending push, the first HIDE song becomes PUSH, its new type is saved under
            // its path and the stored time is reset. Every later HIDE song is skipped, and the
            // first of those also cancels and reschedules notification 5 and resets the time
            // again. Without a pending push, every HIDE song is left out of the list.
            if (type == SONGTYPE.HIDE)
            {
                // The scroll target is positionY before this row advances it, so after the 0.7
                // second delay the revealed row sits at the top of the view.
                if (schedulePush)
                {
                    //scroll
                    StartCoroutine(ScrollToAnchoredPosition(0.7f, Vector2.up * positionY));
                    //change type
                    type = SONGTYPE.PUSH;
                    PlayerPrefs.SetString(item.path, type.ToString());
                    //save player pref
                    PlayerPrefs.SetString("first_open_time", DateTime.Now.ToString());
                    schedulePush = false;
                }
                else
                {
                    if (scheduleNotification) {
                        Manager.Instance.CancelNotification(5);
                        Manager.Instance.ScheduleNotification((int)(1 * 24 * 3600 * RemoteCfg.GetFloat(RemoteCfg.Key.PushNewSongDate)), appName, message, 5);
                        PlayerPrefs.SetString("first_open_time", DateTime.Now.ToString());
                        scheduleNotification = false;
                    }
                    continue;
                }
            }

            // Reaching the song named by UnlockPushSong.songid shows the unlock popup and scrolls
            // its row to the top with no delay.
            if(UnlockPushSong.songid == item.path)
            {
                //unlock, after push
                Util.ShowPopUp("UnlockPushSong");
                StartCoroutine(ScrollToAnchoredPosition(0f, Vector2.up * positionY));
                AnalyticHelper.FireString("PushNewSong");
            }

            GameObject go = null;
            // An existing row is reused only when its SongItem type matches; otherwise it is
            // destroyed and a new one is made from the template for this type.
            if (items.ContainsKey(item.path) && items[item.path] != null)
            {
                if (items[item.path].GetComponent<SongItem>().type == type)
                {
                    go = items[item.path];
                }
                else
                {
                    Destroy(items[item.path]);
                }
            }
            if (go == null)
            {
                // HIDE never reaches here, since it is either turned into PUSH or skipped; types
                // without a case use the locked template.
                switch (type)
                {
                    case SONGTYPE.VIDEO:
                        go = Instantiate(videoItem);
                        break;
                    case SONGTYPE.OPEN:
                        go = Instantiate(openedItem);
                        break;
                    case SONGTYPE.PAY:
                        go = Instantiate(payItem);
                        break;
                    case SONGTYPE.PUSH:
                        go = Instantiate(pushItem);
                        break;
                    default:
                        go = Instantiate(lockedItem);
                        break;
                }
            }
            // SetSong also runs on reused rows, so their data follows the current item.
            go.GetComponent<SongItem>().SetSong(type, item);
            go.transform.SetParent(openedItem.transform.parent, false);
            PlaceItem(go, positionY);
            items[item.path] = go;
            positionY += itemHeight;
        }

        // The content height covers every placed row plus 450 units of extra room.
        container.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, positionY + 450);
        // Refreshes the up button and the video button for the reset scroll position.
        ScrollChange ();
    }

    /// <summary>
    /// Positions a row y units below the template; with startY 0, the third row at y 202 gets
    /// anchored y -202. An inactive row is activated unless active is false.
    /// </summary>
    private void PlaceItem(GameObject item, float y, bool active = true)
    {
        if (item != null) {
            if (active) {
                item.SetActive (true);
            }
			
            RectTransform rectT = item.GetComponent<RectTransform>();
            rectT.anchoredPosition = Vector2.up * (startY - y);
        }
    }

    private void ShowUploadButton()
    {
        // Button1 and button2 are placed in this slot without being activated; button3 is placed
        // only in the branch that shows it.
        PlaceItem (button1, positionY, false);
        PlaceItem (button2, positionY, false);

		// Example with freeAdding 1 and Video_LocalSong 2: 0 local songs shows the free button if
		// it is enabled, 1 or 2 show the ad button, and 3 or more show the diamond button, unless
		// diamonds are below the upload price, which falls back to the ad button.
		if (RemoteFilesData.instance.localSongList.Count < freeAdding && Configuration.FreeAddSongIsOn()) {
			button1.SetActive(true);
			button2.SetActive(false);
			button3.SetActive(false);
		} else if (RemoteFilesData.instance.localSongList.Count < freeAdding + RemoteCfg.GetInt(RemoteCfg.Key.Video_LocalSong) || CoreData.instance.GetDiamonds() < RemoteCfg.GetInt(RemoteCfg.Key.Price_Upload_Song)) {
			button1.SetActive(false);
			button2.SetActive(true);
			button3.SetActive(false);
		} else {
			PlaceItem (button3, positionY, false);
			button1.SetActive(false);
			button2.SetActive(false);
			button3.SetActive(true);
			button3.transform.Find ("Icon/Text").GetComponent<Text> ().text = RemoteCfg.GetInt(RemoteCfg.Key.Price_Upload_Song).ToString ();
		}
		// The slot takes one row whichever button shows.
		positionY += itemHeight;
    }

	public void ScrollChange ()
	{
		// Past 350 units of scroll the up button appears, sliding from local y 100 to 0 when it is
		// first shown; at or below 350 it is hidden.
		if (container.anchoredPosition.y > 350f) {
			if (!upButton.activeSelf) {
				Vector3 pos = upButton.transform.localPosition;
				pos.y = 100f;
				upButton.transform.localPosition = pos;
				iTween.MoveTo(upButton, iTween.Hash("y", 0, "time", 0.3f, "delay", 0f, "easetype", "easeOutExpo", "islocal", true));
				upButton.SetActive (true);
			}
		} else {
			upButton.SetActive (false);
		}
		// Past 250 units the video diamond button is drawn last and follows the scroll at -50
		// minus the offset, so at 300 it sits at -350. Otherwise it rests at -300, which the
		// formula also gives at exactly 250.
		if (container.anchoredPosition.y > 250f) {
			HomeManager.instance.videoDiamondButton.transform.SetAsLastSibling();
			HomeManager.instance.videoDiamondButton.transform.localPosition = Util.SetPositionY(HomeManager.instance.videoDiamondButton.transform.localPosition, -50f - container.anchoredPosition.y);
		} else {
			HomeManager.instance.videoDiamondButton.transform.localPosition = Util.SetPositionY(HomeManager.instance.videoDiamondButton.transform.localPosition, -300);
		}
	}

	public void ScrollToTop()
	{
		StartCoroutine(ScrollToAnchoredPosition(0, Vector2.zero));
	}

    private IEnumerator ScrollToAnchoredPosition(float delay, Vector2 des)
    {
        // Stops ScrollRect inertia so it does not fight the animation.
        transform.Find("ScrollView").GetComponent<ScrollRect>().StopMovement();
        yield return new WaitForSeconds(delay);
        float t = 0;
        float time = 0.3f;
        Vector2 from = container.anchoredPosition;
        // Interpolates from the starting position to des over 0.3 seconds; the final assignment
        // snaps exactly to des.
        while (t < time)
        {
            t += Time.deltaTime;
            container.anchoredPosition = Vector2.Lerp(from, des, t / time);
            yield return null;
        }
        container.anchoredPosition = des;
    }

    public void ScrollToSong(string id)
    {
        if (items.ContainsKey(id) && items[id] != null)
        {
            // Takes the row's local y relative to startY, and Vector2.down negates it so the
            // content scrolls up by that amount; a row whose local y is startY - 303 gives a
            // target y of 303.
            float pos = items[id].transform.localPosition.y - startY;
            StartCoroutine(ScrollToAnchoredPosition(0.7f, Vector2.down * pos));
            // The song is also unlocked at price 0 and gameplay starts right away, while the
            // scroll waits 0.7 seconds.
            OpenSongAndPlay(items[id].transform, 0);
        }
    }

	public void ReloadSongs ()
	{ 
		BuidListNew ();
	}

	public void DisableFacebookButton ()
	{
		Configuration.instance.showFacebookLogin = false;
		BuidListNew ();
	}

	public void OpenSongAndPlay (Transform source, int price)
	{
		// The ID is read before OpenSong destroys the source row.
		string songid = source.GetComponent<SongItem> ().songID;
		OpenSong (source, price);
		Util.GoToGamePlay(songid);
	}

	public void OpenSong (Transform source, int price)
	{
		string songid = source.GetComponent<SongItem> ().songID;
		// songid must be a key of RemoteFilesData.instance.songList, or the lookup below throws.
		CoreData.instance.SetOpenSong (songid, price, true);
		// The locked row is replaced in place by a fresh OPEN row, which the dictionary keeps.
		GameObject item = Instantiate (openedItem);
		item.GetComponent<SongItem> ().SetSong (SONGTYPE.OPEN, RemoteFilesData.instance.songList [songid]);
		item.SetActive (true);
		item.transform.SetParent (openedItem.transform.parent, false);
		item.transform.localPosition = source.localPosition;
		Destroy (source.gameObject);
		items [songid] = item;
	}

	public void OpenSongByID (string songId)
	{
		if (items.ContainsKey (songId) && items [songId] != null) {
			OpenSongAndPlay (items [songId].transform, 0);
		}
	}

	//type: 1 -> free , 2->watch ads, 3 -> use diamonds
	public void UploadButton_Click (int type)
	{
		// Stores the chosen option in buttonType; the diamond branch only checks the balance here
		// and does not deduct it.
		buttonType = type;
		SoundManager.instance.PlayGameButton();
		if (type == 1) {
			AskConfirmPermission ();
		} else if (type == 2) {
			AdsManager.instance.ShowRewardAds (VIDEOREWARD.UPLOADSONG);
		} else {
			if (CoreData.instance.GetDiamonds () >= RemoteCfg.GetInt(RemoteCfg.Key.Price_Upload_Song)) {
				AskConfirmPermission ();
			} else {
				Util.ShowNeedMore (RemoteCfg.GetInt(RemoteCfg.Key.Price_Upload_Song), VIDEOREWARD.UPLOADSONG);
			}
		}
		AnalyticHelper.ButtonClick (FIRE_EVENT.Button_PlayMySong);
	}

	public void AskConfirmPermission (float waitTime = 0)
	{
		// On Android without read storage permission, the PermissionNeeded popup is shown instead
		// of the selector.
		if (Application.platform == RuntimePlatform.Android && !AndroidPermissionsManager.IsPermissionGranted (STORAGE_PERMISSION)) {
			Util.ShowPopUp ("PermissionNeeded");
		} else {
			PrepareShowFileSelector (waitTime);
		}
	}

	public void PrepareShowFileSelector (float waitTime = 0)
	{
		StartCoroutine (ShowFileSelector (waitTime));
	}

	IEnumerator ShowFileSelector (float waitTime)
	{
		// Does nothing while FileSelector.instance is set; it is assigned before the wait, so
		// calls made during the wait also return.
		if (FileSelector.instance == null) {
			GameObject popup = Util.ShowPopUp ("FileSelector");
			if (popup != null) {
				FileSelector.instance = popup.GetComponent<FileSelector> ();
				// waitTime to wait RectTransform anchoredPosition update done. Before updating the anchoredPosition, it messes up the popup coordinates
				yield return new WaitForSeconds (waitTime);
				// The popup opens at once when permission is already held; otherwise permission is
				// requested, and the result decides whether the popup is shown or destroyed.
				if (Application.platform == RuntimePlatform.Android) {
					if (AndroidPermissionsManager.IsPermissionGranted (STORAGE_PERMISSION)) {
						if (popup != null) {
							popup.SetActive (true);
						}
						if (PermissionNeeded.instance != null) {
							PermissionNeeded.instance.Close ();
						}
					} else {
						AndroidPermissionsManager.RequestPermission (new string[]{STORAGE_PERMISSION}, new AndroidPermissionCallback ((PermissionResult[] results) => {
							// Only the first result is read. On a denial marked never ask again,
							// the first occurrence only records the flag, and a later one opens
							// the app settings.
							bool neverAsk = PlayerPrefs.GetInt ("permission_neverAskAgain", 0) == 1;
							if (results.Length > 0) {
								PermissionResult result = results [0];
								if (result.neverAskAgain && !result.permissionGranted) {
									if (neverAsk) {
										AndroidPermissionsManager.OpenAppSetting ();
									} else {
										PlayerPrefs.SetInt ("permission_neverAskAgain", 1);
									}
								}
								if (popup != null) {
									if (result.permissionGranted) {
										popup.SetActive (true);
									} else {
										Destroy (popup);
									}
								}
								if (PermissionNeeded.instance != null) {
									PermissionNeeded.instance.Close ();
								}
							}
						}));
					}
				} else {
					if (popup != null) {
						popup.SetActive (true);
					}
				}
			}
		}
	}
}
