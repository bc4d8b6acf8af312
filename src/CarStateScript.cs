/*
 * Prices and performs car repairs from the saved "CarState" (0 to 100) and "Rubels" values.
 * FixButtonPressed refreshes through Init and opens the repair window with a message. FixCar
 * charges, saves full condition and closes the window through CancelFix.
 */
using UnityEngine;

public class CarStateScript : MonoBehaviour {
	public UISprite State;
	
	public GameObject FixWindow;
	public UILabel FixMessage;
	public GameObject PhoneButton;
	public GameObject FreeEuroButton;
	public GameObject TopPanel;
	
	int state;
	int repairCoast;
	int money;
	
	void Start () {
		Init();
	}

	public void Init(){
		state = PlayerPrefs.GetInt("CarState");
		money = PlayerPrefs.GetInt("Rubels");
		
		// A state of 60 fills 0.6 of the sprite.
		State.fillAmount = state/100f;
		
		// The cost is 5% of Coast times the damage fraction, truncated to an int: Coast 10000 at
		// state 60 gives 10000 * 0.05 * 0.4 = 200.
		repairCoast = (int)(GameObject.FindGameObjectWithTag("Car").GetComponent<Car>().Coast * 0.05f * ((100-state)/100f));
	}
	
	void FixCar(){
		if(money >= repairCoast){
			money -= repairCoast;
			PlayerPrefs.SetInt("Rubels", money);
			PlayerPrefs.SetInt("CarState", 100);
			TopPanel.SendMessage("UpdateTopPanel");
			// Reloads the saved values, so the cost drops to 0 and the bar fills.
			Init();
		}
		// Runs whether or not the player could pay.
		CancelFix();
	}
	
	void CancelFix(){
		FixWindow.SetActive(false);
		PhoneButton.SetActive(true);
		FreeEuroButton.SetActive(true);
	}
	
	void FixButtonPressed(){
		Init();
		PhoneButton.SetActive(false);
		FreeEuroButton.SetActive(false);
		FixWindow.SetActive(true);
		
		if(state == 100){
			if(Localization.instance.currentLanguage == "Russian"){
				FixMessage.text = "Машина в отличном состоянии!";
			}else{
				FixMessage.text = "Car is in perfect condition!";
			}
		}else if(money >= repairCoast){
			if(Localization.instance.currentLanguage == "Russian"){
				FixMessage.text = "Стоимость ремонта\n"+repairCoast+" [00FFCA]RUR[FFFFFF].";
			}else{
				FixMessage.text = "Repair coast is "+repairCoast+" [00FFCA]RUR[FFFFFF].";
			}
		}else{
			if(Localization.instance.currentLanguage == "Russian"){
				FixMessage.text = "Стоимость ремонта\n"+repairCoast+" [00FFCA]RUR[FFFFFF].\n[FF0000]Недостаточно денег!";
			}else{
				FixMessage.text = "Repair coast is "+repairCoast+" [00FFCA]RUR[FFFFFF].\n[FF0000]Not enough money!";
			}
		}
	}
	
}
