using UnityEngine;
using Soomla.Store;

/// <summary>
/// Garage top bar: the player's Rubels and euros, refreshed when money changes.
/// </summary>
public class TopPanel : MonoBehaviour {

	public UILabel Rubels;
	public UILabel Euro;

	void Start () {
		UpdateTopPanel();
	}

	void UpdateTopPanel(){
		Rubels.text = PlayerPrefs.GetInt("Rubels").ToString();
		Euro.text = StoreInventory.GetItemBalance("currency_euro").ToString();
	}
}
