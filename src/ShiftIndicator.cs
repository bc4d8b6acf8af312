/*
 * Polls RaceSpawn every frame and colours a shift light by the windows GearUp grades: blue for
 * good (0.76 to 0.80), green for perfect (0.80 to 0.84), red above 0.84, and hidden below 0.76 or
 * in top gear.
 */
using UnityEngine;

public class ShiftIndicator : MonoBehaviour {

	public RaceSpawn script;
	public UISprite Indicator;

	private float tacho;
	private int MaxGear;
	private int currentGear;

	// Update is called once per frame

	void Update () {
		MaxGear = script.GetMaxGear();
		tacho = script.GetTacho();
		currentGear = script.GetCurrentGear();
		if (tacho >= 0.76f && tacho < 0.80f && currentGear != MaxGear)
		{
			Indicator.gameObject.SetActive(true);
			Indicator.color = Color.blue;
		}
		else if (tacho >= 0.80f && tacho < 0.84f && currentGear != MaxGear)
		{
			Indicator.gameObject.SetActive(true);
			Indicator.color = Color.green;
		}
		else if (tacho >= 0.84f && currentGear != MaxGear)
		{
			Indicator.gameObject.SetActive(true);
			Indicator.color = Color.red;
		}
		else
		{
			Indicator.gameObject.SetActive(false);
		}
	}
}
