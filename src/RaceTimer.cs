/*
 * Trigger zone at the start or finish line. A player car entering the start zone before "GO!"
 * triggers FalseStart. At the finish each arriving car bumps count, and once both have arrived the
 * next Update sends FinishRaceFunc to the timer, only once.
 */
using UnityEngine;
using System;

public class RaceTimer : MonoBehaviour {

	public Boolean isStart;
	public Boolean isFinish;

	public GameObject Timer;
	public RaceSpawn script;
	public OpponentControl opponentScript;
	private int count = 0;

	void Update()
	{
		if (count == 2)
		{
			Timer.collider.SendMessage("FinishRaceFunc");
			count += 1;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Car")
		{
			if(isStart && script.StartRace != true)
				StartCoroutine(script.FalseStart());
			if (isFinish == true)
			{
				Timer.collider.SendMessage("StopTimer");
				count += 1;
			}
		}

		if(other.tag == "Opponent")
		{
			if (isFinish == true)
			{
				opponentScript.StopOpCar();
				count += 1;
			}
		}

	}
}
