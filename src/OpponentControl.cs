using UnityEngine;

/// <summary>
/// Drives the rival car from the start signal, with the player's thrust rule in a good gear, until
/// it is stopped at the finish; counts its race time.
/// </summary>
public class OpponentControl : MonoBehaviour {

	public RaceSpawn script;
	public GameObject opponent;
	public float time;

	private float acceleration;
	private float mass;
	private float MaxSpeed;
	private bool stopped = false;

	// Street rival: the player's thrust and mass, in the player's class.
	public void Init(int carClass, float playerAcceleration, float playerMass)
	{
		opponent.GetComponent<Car>().Class = carClass;
		acceleration = playerAcceleration;
		mass = playerMass;
		MaxSpeed = opponent.GetComponent<Car>().MaxSpeed;
	}

	// Boss, career and tournament rivals keep their own car's power and weight.
	public void InitBoss()
	{
		Car car = opponent.GetComponent<Car>();
		Init(car.Class, car.Power, car.Weight);
	}

	public void InitTournament()
	{
		InitBoss();
	}

	public void StopOpCar()
	{
		stopped = true;
	}

	void FixedUpdate()
	{
		if (script.StartRace != true)
			return;
		if (stopped)
		{
			if (opponent.rigidbody.velocity.z > 0)
				opponent.rigidbody.AddForce(Vector3.back*10, ForceMode.Acceleration);
		}
		else
		{
			time += Time.deltaTime;
			// Speed in km/h from forward velocity in m/s, as in RaceSpawn.
			if (3.6f * opponent.rigidbody.velocity.z < MaxSpeed)
				opponent.rigidbody.AddForce(Vector3.forward * 23 * (acceleration/mass), ForceMode.Acceleration);
		}
	}
}
