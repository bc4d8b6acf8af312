/*
 * Steps through a career stored in the saved "Career" value: 0, then 1, then 20 or 21, then 2.
 * Start shows the window with that step's message and disables the listed buttons. StartEvent
 * advances from the step Start read, either restoring the buttons or loading the race scene.
 */
using UnityEngine;

public class CareerControl : MonoBehaviour {
	public GameObject CareerWindow;
	public UILabel WindowMessage;
	public CarStateScript carState;
	
	public UIButton[] DisableButtons;

	int career;

	public void Start () {
		career = PlayerPrefs.GetInt("Career");
		
		
		// At step 1 with fewer than two bosses, or once the career is done (2), the window
		// stays hidden and buttons stay enabled; RewardControl opens it from two bosses on.
		if(career == 2 || (career == 1 && PlayerPrefs.GetInt("Bosses") < 2)){
			CareerWindow.SetActive(false);
			return;
		}
		
		// Any other step leaves the message as it is but still disables the buttons.
		if(career == 0){
			WindowMessage.text = Localization.Localize("CAREER_MESSAGE1");
		}else if(career == 1){
			WindowMessage.text = Localization.Localize("CAREER_MESSAGE2");
		}else if(career == 20){
			WindowMessage.text = Localization.Localize("CAREER_MESSAGE3F");
		}else if(career == 21){
			WindowMessage.text = Localization.Localize("CAREER_MESSAGE3S");
		}
		
		for(int i = 0; i < DisableButtons.Length; i++){
			DisableButtons[i].isEnabled = false;
		}
	}
	
	void StartEvent(){
		if(career == 0){
			// With zero condition, carState prices a full repair.
			PlayerPrefs.SetInt("CarState", 0);
			PlayerPrefs.SetInt("Career", 1);
			carState.Init();
			for(int i = 0; i < DisableButtons.Length; i++){
				DisableButtons[i].isEnabled = true;
			}
			CareerWindow.SetActive(false);
		}else if(career == 1){
			PlayerPrefs.SetInt("Career", 20);
			PlayerPrefs.SetInt("Track", 33);
			Application.LoadLevel("HalfMileTrack");
		}else{
			PlayerPrefs.SetInt("Career", 2);
			for(int i = 0; i < DisableButtons.Length; i++){
				DisableButtons[i].isEnabled = true;
			}
			CareerWindow.SetActive(false);
		}
	}
}
