using System;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class Timer : MonoBehaviour {

	public float timer;
	private Boolean started;
	public UILabel Label;
	public GameObject control;

	void StartTimer()
	{
		started = true;
	}

	void StopTimer()
	{
		started = false;
		control.collider.SendMessage("StopCar");
	}

	// Sent by the finish line once both cars are in: a win pays by tier and records the race by
	// its type (Track units: 1 tournament, 2 boss, 3 career).
	void FinishRaceFunc()
	{
		RaceSpawn race = control.GetComponent<RaceSpawn>();
		int track = PlayerPrefs.GetInt("Track");
		int tier = track / 10;
		int prize = 0;
		if (timer < race.script.time)
		{
			prize = (tier + 1) * 1000;
			PlayerPrefs.SetInt("Rubels", PlayerPrefs.GetInt("Rubels") + prize);
			switch (track % 10)
			{
				case 1: PlayerPrefs.SetInt("Tournament", PlayerPrefs.GetInt("Tournament") + 1); break;
				case 2: PlayerPrefs.SetInt("Bosses", Math.Max(PlayerPrefs.GetInt("Bosses"), tier + 1)); break;
				case 3: PlayerPrefs.SetInt("Career", 21); break;
			}
		}
		race.RaceEndedLabel.text = "+" + prize + " RUR";
		race.RaceEndedWindow.SetActive(true);
	}

	void Update()
	{
		if (started == true)
		{
			timer += Time.deltaTime;
		}
		// Label is refreshed each frame even while stopped, so the final time stays shown.
		Label.text = Math.Round(timer, 2).ToString() + " c";
	}
}
