/*
 * Daily reward popup on a menu scene, skipped until the tutorial race has set FirstTime. If an
 * object tagged Reward exists, Start locks the listed buttons, opens the window and highlights the
 * day saved under "rst". AcceptReward pays that day's prize, refreshes the top panel and destroys
 * the Reward object so it is not offered again. Either path then opens the career window when
 * Career is not 2 and Bosses exceeds 1.
 */
using UnityEngine;

public class RewardControl : MonoBehaviour {

	public GameObject RewardWindow;
	public UILabel[] Days;
	public UILabel CurrentDay;
	public GameObject CareerWindow;
	public UIButton[] DisableButtons;
	public GameObject TopPanel;

	private int day;
	private int money;
	private GameObject reward;

	void Start()
	{
		if (PlayerPrefs.GetInt("FirstTime") != 0)
		{
			day = PlayerPrefs.GetInt("rst");
			money = PlayerPrefs.GetInt("Rubels");

			reward = GameObject.FindGameObjectWithTag("Reward");

			if (reward != null)
			{
				for (int i = 0; i < DisableButtons.Length; i++)
				DisableButtons[i].isEnabled = false;
				RewardWindow.SetActive(true);
				// day indexes Days directly and is shown one-based, so it must lie within
				// 0..Days.Length-1.
				Days[day].color = new Color(0, 1, 202/255f);
				CurrentDay.text = (day+1).ToString();
			}
			else
				if (PlayerPrefs.GetInt("Career") != 2 && PlayerPrefs.GetInt("Bosses") > 1)
				{
					CareerWindow.SetActive(true);
				}

		}
	}

	void AcceptReward()
	{
		RewardWindow.SetActive(false);
		for (int i = 0; i < DisableButtons.Length; i++)
			DisableButtons[i].isEnabled = true;
		switch (day)
		{
			case 0: PlayerPrefs.SetInt("Rubels", money + 1000); break;
			case 1: PlayerPrefs.SetInt("Rubels", money + 2500); break;
			case 2: PlayerPrefs.SetInt("Rubels", money + 5000); break;
			case 3: PlayerPrefs.SetInt("Rubels", money + 10000); break;
			// Day 4 pays 5 units of the Soomla virtual currency "currency_euro" instead of Rubels;
			// any other day pays nothing.
			case 4: Soomla.Store.StoreInventory.GiveItem("currency_euro", 5); break;
		}
		TopPanel.SendMessage("UpdateTopPanel");
		Destroy(reward);
		if (PlayerPrefs.GetInt("Career") != 2 && PlayerPrefs.GetInt("Bosses") > 1)
		{
			CareerWindow.SetActive(true);
		}
	}
}
