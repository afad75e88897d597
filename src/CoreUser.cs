using UnityEngine;

// The signed-in player. Nothing signs in here, so user stays null.
public class CoreUser : MonoBehaviour
{
	public static CoreUser instance;
	public User user;
	public bool loadedFriend = false;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	// Saves a new best and moves the "Total" (the sum of bests) by the gain.
	public void ReportScore(int score, string path)
	{
		int best = CoreData.GetBestScore(path);
		if (score <= best)
			return;
		CoreData.SetBestScore(score, path);
		CoreData.SetBestScore(CoreData.GetBestScore("Total") + score - best, "Total");
	}

	public class User
	{
		public long GetMyRank(string boardId)
		{
			return 0;
		}
	}
}
