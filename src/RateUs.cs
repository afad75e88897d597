using UnityEngine;

// Rate popup: opens once, on the third home visit.
public class RateUs : MonoBehaviour
{
	public static void CheckAndOpenRate()
	{
		int visits = PlayerPrefs.GetInt("rate_visits", 0) + 1;
		PlayerPrefs.SetInt("rate_visits", visits);
		if (visits >= 3 && PlayerPrefs.GetInt("rate_shown", 0) == 0 && Util.ShowPopUp("RateUs") != null)
			PlayerPrefs.SetInt("rate_shown", 1);
	}

	public void Close()
	{
		Destroy(gameObject);
	}
}
