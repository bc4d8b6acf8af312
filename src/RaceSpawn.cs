/*
 * Sets up and drives the player's side of a drag race. Start reads the saved Track from
 * PlayerPrefs, places the finish and tier markers, spawns the upgraded player car and an opponent
 * picked by race type, then runs a countdown. The private input handlers (Accelerate,
 * StopAccelerate, GearUp, GearDown, Nitro) only set flags and the gear. FixedUpdate turns those
 * flags into rigidbody forces, and Update reads the resulting speed back into the speedometer,
 * tachometer, wheel spin and engine pitch. StopCar, reached through FalseStart or Timer's StopCar
 * message, ends driving and saves shift wear into CarState; ShiftIndicator polls the getters at
 * the end.
 */
using UnityEngine;
using System.Collections;
using System;
using Soomla.Store;

public class RaceSpawn : MonoBehaviour {

	public GameObject[] Cars;
	public GameObject[] OpponentCars;
	public GameObject[] BossCars;
	public Transform PlayerSpawn;
	public Transform OpponentSpawn;
	public UILabel Speed;
	public UILabel CurrentGearLabel;

	private GameObject player;
	private GameObject opponent;
	/// <summary>
	/// True while the throttle is held; GearUp and GearDown refuse to act while it is set.
	/// </summary>
	private bool acc = false;
	/// <summary>
	/// Set by StopCar and never cleared here, so after it is set DriveControl only brakes the car
	/// to a halt.
	/// </summary>
	private bool forcestop = false;
	/// <summary>
	/// Forward speed in km/h, rounded, recomputed every Update.
	/// </summary>
	public float speed = 0;
	private float MaxSpeed;
	private float PlayerAcceleration;
	private float PlayerMass;
	private int CurrentGear = 0;
	private int Gears;
	/// <summary>
	/// Top speed per gear, indexed by gear number; slot 0 (neutral) stays 0, so DriveControl never
	/// pushes the car in neutral.
	/// </summary>
	private float[] GearSpeed;
	/// <summary>
	/// Thrust multiplier shared by DriveControl and NitroMove; while NitroFlag is set DriveControl
	/// leaves the nitro value in place.
	/// </summary>
	private int k;
	/// <summary>
	/// Needle position from 0 to 1, used for shift grading, engine pitch and the shift light.
	/// </summary>
	private float tachometr;
	private float rotationAngle;
	/// <summary>
	/// One-shot flags raised by GearUp and consumed by the next FixedUpdate as a single push.
	/// </summary>
	private bool PerfectShift = false;
	private bool GoodShift = false;
	private bool NitroFlag = false;
	public float distance = 0;
	private Vector3 direction = Vector3.forward;
	private GameObject Body;
	private GameObject FrontWheels;
	private GameObject BackWheels;
	private GameObject FrontLights;	
	public GameObject Arrow;
	public UILabel ShiftMessage;
	public UILabel StartCounterLabel;
	public Boolean StartRace = false;
	private Boolean false_start = false;
	public GameObject Timer;
	public OpponentControl script;
	public UIButton NOSButton;
	public GameObject RaceEndedWindow;
	public UILabel RaceEndedLabel;
	public GameObject Finish;
	public GameObject TutorialWindow;
	public GameObject RUS, ENG;
	public AudioSource NOSSound;
	public GameObject[] Spoilers;
	public GameObject[] Rims;
	private int PerfectsCounter = 0;
	public UISprite DistanceSlider;
	public GameObject MainPoints;
	/// <summary>
	/// Wear collected from shifts; StopCar subtracts it, truncated, from CarState.
	/// </summary>
	private float CarDamage = 0;
	/// <summary>
	/// Cleared by any good shift and by any bad shift out of a real gear, so it stays true only
	/// with perfect shifts.
	/// </summary>
	private bool GearsIsNotTheProblem = true;
	private float carStateCoeff;
	private int CarState;


	void Start () {
		/*------------------------Finish position by track -----------------------------------------------------------*/
		float[] Pos = new float[2] {408.0f, 809.0f};
		int CurTrack = PlayerPrefs.GetInt("Track");

		// Track packs tier in the tens and race type in the units: Track 23 gives tier 2 and type
		// 3 (career). MainPoints then sits at x = 100, which CreateBoss reads back.
		int tier = CurTrack/10;

		MainPoints.transform.position = new Vector3(tier * 50, 0, 0);

		// Integer Random.Range excludes its upper bound, so this yields index 0 or 1.
		Finish.transform.position = new Vector3(Finish.transform.position.x, Finish.transform.position.y, Pos[UnityEngine.Random.Range(0, 2)]);

		int raceType = CurTrack % 10;
	
		/*-------------------------------------------------------------------------------------------------------------*/
		CarState = PlayerPrefs.GetInt("CarState");

		// CreatePlayer must run before the opponent: it computes PlayerAcceleration and
		// PlayerMass, which CreateOpponent hands to the opponent script, and it uses the CarState
		// loaded just above.
		CreatePlayer();
		// A race type outside 0..3 spawns no opponent.
		switch (raceType)
		{
			case 0: CreateOpponent(); break;
			case 1: CreateTournamentOpponent(); break;
			case 2: 
				Finish.transform.position = new Vector3(Finish.transform.position.x, Finish.transform.position.y, Pos[1]);
				CreateBoss(); 
				break;
			case 3: 
				Finish.transform.position = new Vector3(Finish.transform.position.x, Finish.transform.position.y, Pos[1]);
				CreateCareer(); 
				break;
		}
		StartCoroutine(StartCounter(3));

		if (PlayerPrefs.GetInt("NOS") > 0)
		{
			NOSButton.isEnabled = true;
		}
		else
		{
			NOSButton.isEnabled = false;
		}

		if (PlayerPrefs.GetInt("DisableSound") == 1)
		{
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
			audio.Play();
		}

		// First run: the game is frozen with timeScale 0 and the count label hidden until
		// ContinueFromTutorial.
		if (PlayerPrefs.GetInt("FirstTime") == 0)
		{
			Time.timeScale = 0;
			StartCounterLabel.gameObject.SetActive(false);
			TutorialWindow.SetActive(true);
		}
	}

	/// <summary>
	/// Undoes the tutorial pause and saves FirstTime = 1, which also lets RewardControl.Start show
	/// rewards later.
	/// </summary>
	private void ContinueFromTutorial()
	{
		Time.timeScale = 1;
		TutorialWindow.SetActive(false);
		PlayerPrefs.SetInt("FirstTime", 1);
		StartCounterLabel.gameObject.SetActive(true);
		StartCoroutine(StartCounter(3));
	}

	private void CreatePlayer()
	{
		GameObject car = Cars[PlayerPrefs.GetInt("PlayerCar")];
		player = Instantiate(car, PlayerSpawn.position, PlayerSpawn.rotation) as GameObject;

		// Parenting this object to the spawned car makes it travel with the player.
		this.gameObject.transform.parent = player.transform;

		float playerMaxSpeed = player.GetComponent<Car>().MaxSpeed;
		float playerPower = player.GetComponent<Car>().Power;
		float playerWeight = player.GetComponent<Car>().Weight;

		// Upgrade levels become fractional boosts: Engine 2, Inject 1, Turbo 0 gives 0.12, so a
		// 200 top speed becomes 224.
		float speedFactor = PlayerPrefs.GetInt("Engine") * 0.05f + PlayerPrefs.GetInt("Inject") * 0.02f + PlayerPrefs.GetInt("Turbo") * 0.03f;
		float speedUp = speedFactor * playerMaxSpeed;

		float powerFactor = PlayerPrefs.GetInt("Engine") * 0.05f + PlayerPrefs.GetInt("Transmission") * 0.02f + PlayerPrefs.GetInt("Turbo") * 0.03f + PlayerPrefs.GetInt("NOS") * 0.01f;
		float powerUp = powerFactor * playerPower;

		// Most upgrades add weight and Diet removes it; the factor may go negative, lightening the
		// car.
		float weightFactor = PlayerPrefs.GetInt("Engine") * 0.03f + PlayerPrefs.GetInt("Transmission") * 0.01f + PlayerPrefs.GetInt("Inject") * 0.01f + PlayerPrefs.GetInt("Turbo") * 0.02f - PlayerPrefs.GetInt("Diet") * 0.05f;
		float weightUp = weightFactor * playerWeight;

		MaxSpeed = Mathf.Round(playerMaxSpeed + speedUp);
		PlayerAcceleration = Mathf.Round(playerPower + powerUp);
		PlayerMass = Mathf.Round(playerWeight + weightUp);

		Gears = player.GetComponent<Car>().Gears;

		Body = player.GetComponent<Car>().Body;
		FrontWheels = player.GetComponent<Car>().FrontWheels;
		BackWheels = player.GetComponent<Car>().BackWheels;

		// Gear tops are evenly spaced: MaxSpeed 240 with 6 gears gives 40, 80, 120, 160, 200, 240.
		GearSpeed = new float[Gears + 1];
		for (int i = 1; i <= Gears; i++)
		{
			GearSpeed[i] = i*MaxSpeed/Gears;
		}

		FrontLights = player.GetComponent<Car>().FrontLights;

		FrontLights.SetActive(true);
		player.audio.enabled = true;

		NeonInit();

		// Spoiler level 0 means none; any other level indexes Spoilers directly.
		if (PlayerPrefs.GetInt("Spoiler") > 0)
		{
			Transform SpoilerPos = player.GetComponent<Car>().SpoilerPos;
			GameObject spoiler = Instantiate(Spoilers[PlayerPrefs.GetInt("Spoiler")], SpoilerPos.position, SpoilerPos.rotation) as GameObject;
			spoiler.transform.parent = Body.transform;
		}

		if (PlayerPrefs.GetInt("Rims") > 0)
		{
			// This hides every object tagged StockRims present now; opponents are spawned after
			// CreatePlayer, so theirs are untouched.
			GameObject[] stockRims = GameObject.FindGameObjectsWithTag("StockRims");
			for (int i = 0; i < stockRims.Length; i++)
			{
				stockRims[i].SetActive(false);
			}
			Transform[] RimsPos = player.GetComponent<Car>().WheelPos;
			int rimsIndex = PlayerPrefs.GetInt("Rims");
			GameObject[] wheel = new GameObject[RimsPos.Length];
			for (int i = 0; i < RimsPos.Length; i++)
			{
				wheel[i] = Instantiate(Rims[rimsIndex], RimsPos[i].position, RimsPos[i].rotation) as GameObject;
			}
			for (int i = 0; i < wheel.Length; i++)
			{
				// The first two wheel positions are taken as the front axle, the rest as the rear,
				// so each rim spins with its axle object.
				if (i < 2)
					wheel[i].transform.parent = FrontWheels.transform;
				else
					wheel[i].transform.parent = BackWheels.transform;
			}
		}

		float[] Pos = player.GetComponent<Car>().SuspentionPos;
		int Suspension = PlayerPrefs.GetInt("Suspension");

		// The Suspension level picks the body height from the car's SuspentionPos table.
		Body.transform.localPosition = new Vector3(Body.transform.localPosition.x, Pos[Suspension], Body.transform.localPosition.z);

		// Condition scales thrust from 0.9 to upward: CarState 100 gives 1.0, CarState 0 gives
		// 0.9.
		carStateCoeff = (0.9f + (CarState/100.0f) * 0.1f);

	}

	private void CreateOpponent()
	{
		// The player's car prefab is loaded only so its Class can be passed to the opponent's
		// Init.
		GameObject car = Cars[PlayerPrefs.GetInt("PlayerCar")];

		int CurTrack = PlayerPrefs.GetInt("Track");

		int opponentId = 0;

		// Tier picks a range of OpponentCars indices; Random.Range with ints excludes the upper
		// bound. Tiers outside 0..4 keep index 0.
		switch ((CurTrack/10) + 1)
		{
			case 1:
			opponentId = UnityEngine.Random.Range(0,2);
			break;
			case 2:
			opponentId = UnityEngine.Random.Range(2,6);
			break;
			case 3:
			opponentId = UnityEngine.Random.Range(6,9);
			break;
			case 4:
			opponentId = UnityEngine.Random.Range(9,11);
			break;
			case 5:
			opponentId = UnityEngine.Random.Range(11,14);
			break;
		}

		script.opponent = CreateRandomCar(opponentId);
		script.Init(car.GetComponent<Car>().Class, PlayerAcceleration, PlayerMass);
	}

	private void CreateBoss()
	{
		// MainPoints x was set to tier * 50 in Start, so dividing by 50 recovers the tier: Track
		// 12 puts x at 50 and selects BossCars[1].
		UnityEngine.Object bossCar = BossCars[(int)MainPoints.transform.position.x/50];
		opponent = Instantiate(bossCar, OpponentSpawn.position, OpponentSpawn.rotation) as GameObject;
		script.opponent = opponent;
		script.InitBoss();

	}
	
	private void CreateTournamentOpponent()
	{
		GameObject car = Cars[PlayerPrefs.GetInt("PlayerCar")];
		// The tournament win count, mod 5, steps through the opponents of the tier. In tier 2,
		// counts 0-1 give car 2, 3 gives car 4 and 4 gives car 5, the same span CreateOpponent
		// draws from.
		int tournCounter = PlayerPrefs.GetInt("Tournament") % 5;

		int CurTrack = PlayerPrefs.GetInt("Track");

		int opponentId = 0;

		switch ((CurTrack/10) + 1)
		{
			case 1:
			if (tournCounter <=2)
				opponentId = 0;
			else
				opponentId = 1;
			break;
			case 2:
			if (tournCounter <=1)
				opponentId = 2;
			else
				opponentId = tournCounter + 1;
			break;
			case 3:
			if (tournCounter == 0)
				opponentId = 6;
			else if (tournCounter <= 2)
				opponentId = 7;
			else
				opponentId = 8;
			break;
			case 4:
			if (tournCounter <= 2)
				opponentId = 9;
			else
				opponentId = 10;
			break;
			case 5:
				if (tournCounter <= 1)
					opponentId = 11;
				else if (tournCounter <= 3)
					opponentId = 12;
				else
					opponentId = 13;
			break;
		}

		script.opponent = CreateRandomCar(opponentId);
		script.InitTournament();
	}

	private void CreateCareer()
	{
		// Career races always use OpponentCars[8], painted all black, and share the boss setup.
		UnityEngine.Object bossCar = OpponentCars[8];
		opponent = Instantiate(bossCar, OpponentSpawn.position, OpponentSpawn.rotation) as GameObject;
		opponent.GetComponent<Car>().CarPaint.color = Color.black;
		opponent.GetComponent<Car>().GlassColor.color = Color.black;
		script.opponent = opponent;
		script.InitBoss();
	}

	/// <summary>
	/// Spawns opponent n with random looks and also stores it in the opponent field. Each
	/// Random.Range(0, 6) yields 0..5: paint 0 falls to grey, and neon 0 leaves the prefab's neon
	/// as it is.
	/// </summary>
	private GameObject CreateRandomCar(int n)
	{
		GameObject car = OpponentCars[n];

		opponent = Instantiate(car, OpponentSpawn.position, OpponentSpawn.rotation) as GameObject;
	
		switch (UnityEngine.Random.Range(0, 6))
		{
			case 1: opponent.GetComponent<Car>().CarPaint.color = new Color(0.5f,0,0); break;
			case 2: opponent.GetComponent<Car>().CarPaint.color = new Color(0,0,0.4f); break;
			case 3: opponent.GetComponent<Car>().CarPaint.color = new Color(0, 0.17f, 0); break;
			case 4: opponent.GetComponent<Car>().CarPaint.color = Color.white; break;
			case 5: opponent.GetComponent<Car>().CarPaint.color = Color.black; break;
			default: opponent.GetComponent<Car>().CarPaint.color = Color.gray; break;
		}

		Light Neon = opponent.GetComponent<Car>().Neon;

		switch (UnityEngine.Random.Range(0, 6))
		{
			case 1: 
				Neon.gameObject.SetActive(true);
				Neon.color = Color.red; 
				break;
			case 2: 
				Neon.gameObject.SetActive(true);
				Neon.color = new Color(0.16f,0.17f,1); 
				break;
			case 3: 
				Neon.gameObject.SetActive(true);
				Neon.color = Color.green; 
				break;
			case 4: 
				Neon.gameObject.SetActive(true);
				Neon.color = Color.yellow; 
				break;
			case 5: 
				Neon.gameObject.SetActive(true);
				Neon.color = Color.cyan; 
				break;
		}

		// Range(0, 5) gives 0..4, with 0 meaning black glass; the spoiler roll below uses the same
		// range, and 0 there means no spoiler.
		switch (UnityEngine.Random.Range(0, 5))
		{
			case 1: opponent.GetComponent<Car>().GlassColor.color = new Color(0.1f, 0, 0); break;
			case 2: opponent.GetComponent<Car>().GlassColor.color = new Color(0, 0.008f, 0.2f); break;
			case 3: opponent.GetComponent<Car>().GlassColor.color = new Color(0.015f, 0.13f, 0); break;
			case 4: opponent.GetComponent<Car>().GlassColor.color = new Color(0.18f, 0.18f, 0.18f); break;
			default: opponent.GetComponent<Car>().GlassColor.color = Color.black; break;
		}

		int spoilerIndex = UnityEngine.Random.Range(0, 5);
		if (spoilerIndex > 0)
		{
			GameObject carBody =  opponent.GetComponent<Car>().Body;
			Transform spoilerTransform = opponent.GetComponent<Car>().SpoilerPos;
			GameObject spoiler = Instantiate(Spoilers[spoilerIndex], spoilerTransform.position, spoilerTransform.rotation) as GameObject;
			spoiler.transform.parent = carBody.transform;
		}

		return opponent;
	}

	/// <summary>
	/// Maps the saved neon name to a light colour; an empty or unknown name leaves the car's neon
	/// as it is.
	/// </summary>
	private void NeonInit()
	{
		String neon = PlayerPrefs.GetString("Neon");
		Light Neon = player.GetComponent<Car>().Neon;
		switch (neon)
		{
			case "Red": 
				Neon.gameObject.SetActive(true);
				Neon.color = Color.red;
				break;
			case "Blue": 
				Neon.gameObject.SetActive(true);
				Neon.color = new Color(0.16f,0.17f,1);
				break;
			case "Green": 
				Neon.gameObject.SetActive(true);
				Neon.color = Color.green; 
				break;
			case "Yellow": 
				Neon.gameObject.SetActive(true);
				Neon.color =  Color.yellow; 
				break;
			case "Aqua": 
				Neon.gameObject.SetActive(true);
				Neon.color = Color.cyan; 
				break;
		}
	}

	void FixedUpdate() {
		DriveControl();
	}

	void Update () {
		// Velocity is in m/s, so 3.6 converts to km/h: 25 m/s shows as 90.
		speed = Mathf.Round(3.6f * player.rigidbody.velocity.z);

		Speed.text = speed.ToString();

  		distance = player.transform.position.z;
  		// Fraction of the distance to the finish line, assuming the car starts near z = 0.
  		DistanceSlider.fillAmount = distance / Finish.transform.position.z;

		if (speed > 0)
		{
			FrontWheels.transform.Rotate(speed*0.125f, 0 , 0f);
			BackWheels.transform.Rotate(speed*0.125f, 0 , 0f);
		
		}

		if (CurrentGear != 0)
		{	
			// Needle is speed over the current gear's top: 60 km/h in a gear topping at 80 gives
			// 0.75, drawn at -0.75 * 210 + 90 = -67.5 degrees. It is capped at 1.
			tachometr = (float)Math.Round(speed/GearSpeed[CurrentGear], 2);
			if (tachometr > 1)
				tachometr = 1;
			Arrow.transform.eulerAngles = new Vector3(0 , 0, -tachometr * 210 + 90);
			if (forcestop != true)
			{
				Body.transform.eulerAngles = new Vector3(-tachometr*2 , 0, 0);
			}			
		}
		else
		{
			// In neutral the needle free-revs, rising 0.02 per rendered frame on throttle and
			// falling 0.01 without it.
			if (acc == true)
			{
				if (tachometr < 1)
					tachometr += 0.02f;
			}
			else if (tachometr > 0)
				tachometr -= 0.01f;
			Arrow.transform.eulerAngles = new Vector3(0 , 0, -tachometr * 210 + 90);
		}
		// Engine pitch runs from 1 at idle to 2 at the needle's top.
		player.audio.pitch = 1 + tachometr;
		GearControl();
	}

	private IEnumerator ShowShiftMessage(String Message)
	{
		ShiftMessage.text = Message;
		ShiftMessage.gameObject.SetActive(true);
		yield return new WaitForSeconds(1);
		ShiftMessage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Recursive one-second countdown that ends with "GO!". It sets StartRace, which RaceTimer
	/// checks for false starts, and starts the timer. A false start ends the chain and keeps the
	/// label shown.
	/// </summary>
	private IEnumerator StartCounter(int counter)
	{
		if (false_start != true)
		{
			if (counter == 0)
			{
				StartCounterLabel.text = "GO!";
				StartRace = true;
				Timer.collider.SendMessage("StartTimer");
				yield return new WaitForSeconds(1);
				StartCounterLabel.gameObject.SetActive(false);
			}
			else
			{
				StartCounterLabel.text = counter.ToString();
				yield return new WaitForSeconds(1);
				StartCoroutine(StartCounter(counter-1));
			}
		}
		else
		{
			if (StartCounterLabel.gameObject.activeSelf != true)
			{
				StartCounterLabel.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Called by RaceTimer when the car crosses the start line before "GO!"; it stops the countdown
	/// chain, halts the car and shows a zero-payout result after a second.
	/// </summary>
	public IEnumerator FalseStart()
	{
		false_start = true;
		yield return new WaitForSeconds(1);
		StartCounterLabel.text = "[FF0000]False Start";
		StopCar();
		RaceEndedLabel.text = "+0 RUR";
		RaceEndedWindow.SetActive(true);
	}

	private void GearControl()
	{
		if (CurrentGear == 0)
			CurrentGearLabel.text = "N";
		else
			CurrentGearLabel.text = CurrentGear.ToString();
	}

	/// <summary>
	/// Runs every physics step: first one-shot shift pushes, then throttle thrust, coasting drag,
	/// or braking after StopCar.
	/// </summary>
	private void DriveControl()
	{
		if (forcestop != true)
		{
			if (PerfectShift == true)
			{
				PerfectShift = false;
				player.rigidbody.AddForce(Vector3.forward*75, ForceMode.Force);
			}
			if (GoodShift == true)
			{
				GoodShift = false;
				player.rigidbody.AddForce(Vector3.forward*50, ForceMode.Force);
			}
			// Thrust only while below the gear's top speed, so the car tops out per gear and in
			// neutral (top 0) never moves.
			if (acc == true && speed < GearSpeed[CurrentGear])
			{
				if (NitroFlag != true)
				{
					// Lugging, meaning above first gear with the needle under 0.43, cuts thrust
					// from 23 to 10.
					if (CurrentGear > 1 && tachometr < 0.43f)
						k = 10;
					else
						k = 23;
				}
				// ForceMode.Acceleration ignores mass, so power over mass sets the pull: k 23,
				// power 300, mass 1500 and coefficient 1 give 4.6 m/s².
				player.rigidbody.AddForce(direction * k * (PlayerAcceleration/PlayerMass) * carStateCoeff, ForceMode.Acceleration);
			}
			else
			{
				if (player.rigidbody.velocity.z > 0)
					player.rigidbody.AddForce(Vector3.back*2, ForceMode.Acceleration);
			}
		}
		else
		{
			if (player.rigidbody.velocity.z > 0)
			{
				player.rigidbody.AddForce(Vector3.back*10, ForceMode.Acceleration);
				// eulerAngles.x is reported in 0..360, so a nose-up pitch such as -2 reads near
				// 358; this lets the body tilt forward while braking until it reaches 2.5.
				if (Body.transform.eulerAngles.x < 2.5f || Body.transform.eulerAngles.x > 300)
					Body.transform.eulerAngles = new Vector3(Body.transform.eulerAngles.x + 0.03f , 0, 0);
			}
		}
		// Once braking reverses the car, the body is levelled and its position frozen so it stays
		// put.
		if (player.rigidbody.velocity.z < 0 && forcestop == true)
		{
			Body.transform.eulerAngles = new Vector3(0 , 0, 0);
			player.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
		}
	}

	/// <summary>
	/// Grades an upshift by the needle, with throttle released and below top gear. Reading 0.80 to
	/// 0.84 is perfect, 0.76 to 0.80 is good, and anything else is bad. A bad shift out of neutral
	/// costs nothing.
	/// </summary>
	private void GearUp()
	{
		if (acc == false && CurrentGear != Gears)
		{

			if (tachometr >= 0.8f && tachometr < 0.84f)
			{
				PerfectShift = true;
				StartCoroutine(ShowShiftMessage("Perfect Shift"));
				CarDamage += 0.4f;
				PerfectsCounter++;
			}
			else if (tachometr >= 0.76f && tachometr < 0.8f)
			{
				GoodShift = true;
				StartCoroutine(ShowShiftMessage("Good Shift"));
				GearsIsNotTheProblem = false;
				CarDamage += 1;
			}
			else
			{
				if (CurrentGear > 0)
				{
					StartCoroutine(ShowShiftMessage("Bad Shift"));
					GearsIsNotTheProblem = false;
					CarDamage += 5;
				}
			}
			CurrentGear += 1;
		}
	}

	/// <summary>
	/// Replaces DriveControl's k with the boosted 33, or 20 when lugging, for NOS level × 1.5
	/// seconds; NOS 2 gives 3 s. Clearing NitroFlag at the end hands k back to DriveControl.
	/// </summary>
	private IEnumerator NitroMove()
    {
    	NOSSound.Play();
    	int Power = PlayerPrefs.GetInt("NOS");
    	if (CurrentGear > 1 && tachometr < 0.43f)
			k = 20;
		else
			k = 33;
      	yield return new WaitForSeconds(Power * 1.5f);
      	NOSSound.Stop();
      	NitroFlag = false;
    }

	private void GearDown()
	{
		if (acc == false && CurrentGear != 0)
			CurrentGear -= 1;
	}

	private void Accelerate()
	{
		acc = true;
	}

	private void StopAccelerate()
	{
		acc = false;
	}

	/// <summary>
	/// Ends driving and saves wear: 3 perfect shifts and 1 bad one give 1.2 + 5 = 6.2, so CarState
	/// drops by 6, floored at 0. With at least 3 perfect shifts and no good or bad ones, an
	/// achievement is reported.
	/// </summary>
	private void StopCar()
	{
		forcestop = true;
		acc = false;
		CarState -= (int)CarDamage;
		if (CarState < 0)
			CarState = 0;
		PlayerPrefs.SetInt("CarState", CarState);

		if (GearsIsNotTheProblem == true)
		{
			if (PerfectsCounter >= 3)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100d, (bool success) => { });
			}
		}
	}

	/// <summary>
	/// Nitro is one use per race: the button is disabled right after starting the boost.
	/// </summary>
	private void Nitro()
	{
		NitroFlag = true;
		StartCoroutine("NitroMove");
		NOSButton.isEnabled = false;
	}

	//for in store purchases

   	void OnApplicationQuit() {
       	// Stopping the store controller
       	SoomlaStore.StopIabServiceInBg();
   	}

   	/// <summary>
   	/// Read each frame by ShiftIndicator to drive the shift light.
   	/// </summary>
   	public float GetTacho()
   	{
   		return tachometr;
   	}

   	public int GetMaxGear()
   	{
   		return Gears;
   	}

   	public int GetCurrentGear()
   	{
   		return CurrentGear;
   	}
}
