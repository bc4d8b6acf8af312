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
