using UnityEngine;
using UnityEngine.UI;

public class TopBar : MonoBehaviour
{
	public static TopBar instance;
	public Text diamondText;
	public GameObject score;
	public GameObject diamond;

	void Awake()
	{
		instance = this;
		UpdateDiamond(0);
	}

	// The income type would tag the change for analytics; it does not change the amount.
	public void UpdateDiamond(int amount, Income_Type type = Income_Type.NONE)
	{
		CoreData.instance.SetDiamonds(CoreData.instance.GetDiamonds() + amount);
		diamondText.text = CoreData.instance.GetDiamonds().ToString();
	}

	public void ToggleScore(bool show)
	{
		score.SetActive(show);
	}

	public void ToggleDiamond(bool show)
	{
		diamond.SetActive(show);
	}
}
