using UnityEngine;
using UnityEngine.SceneManagement;

public static class Util
{
	// Opens the popup prefab of that name under the Canvas; null when there is none.
	public static GameObject ShowPopUp(string name)
	{
		GameObject prefab = Resources.Load<GameObject>(name);
		if (prefab == null)
			return null;
		return Object.Instantiate(prefab, Object.FindObjectOfType<Canvas>().transform, false);
	}

	public static void ShowNeedMore(int price, VIDEOREWARD reward, System.Action callback = null)
	{
		var o = ShowPopUp("Shop");
		if (o != null)
			o.GetComponent<Shop>().ShowNeedMore(price, reward, callback);
	}

	public static void GoToGamePlay(string path = null)
	{
		if (path != null)
			CoreData.instance.SetCurrentSong(path);
		SceneManager.LoadScene("GamePlay");
	}

	public static void GoToHome()
	{
		SceneManager.LoadScene("Home");
	}

	public static Vector3 SetPositionX(Vector3 v, float x)
	{
		v.x = x;
		return v;
	}

	public static Vector3 SetPositionY(Vector3 v, float y)
	{
		v.y = y;
		return v;
	}

	public static Material GetBallMaterial(int id)
	{
		return Resources.Load<Material>("Ball" + id);
	}

	// A song's leaderboard is named by its path.
	public static string SongToBoardId(string path)
	{
		return path;
	}

	public static string GetAppUrl()
	{
		return "https://play.google.com/store/apps/details?id=" + Application.identifier;
	}

	public static void ShowMessage(string text)
	{
		Debug.Log(text);
	}

	// Lifts the content by 40 (as GameUI lifts its bar) while a banner shows.
	public static void UpdateBannerContent(Transform t)
	{
		if (AdsManager.instance.IsBannerAvailable())
			t.localPosition = SetPositionY(t.localPosition, t.localPosition.y + 40f);
	}
}
