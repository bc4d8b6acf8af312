// The objects of each screen, with the fields that its scripts use, as the scene files hold them.
// Prefabs are built inactive, so that tag searches, frames and physics skip them.
using UnityEngine;

public static class Screens
{
	/// <summary>
	/// All three garage scripts sit on one "Garage" object, which is the object that tests press.
	/// The career and reward scripts get the same array of Play, Tuning and Shop buttons, so either
	/// of them can lock or unlock all three.
	/// </summary>
	public static void Garage(bool reward)
	{
		GameObject garage = new GameObject("Garage");
		CarStateScript carState = garage.AddComponent<CarStateScript>();
		CareerControl career = garage.AddComponent<CareerControl>();
		RewardControl rewardControl = garage.AddComponent<RewardControl>();

		TopPanel panel = With<TopPanel>("TopPanel");
		panel.Rubels = With<UILabel>("Rubels");
		panel.Euro = With<UILabel>("Euro");
		UIButton[] locked = { With<UIButton>("Play"), With<UIButton>("Tuning"), With<UIButton>("Shop") };

		carState.State = With<UISprite>("CarState");
		// The window is the label's own object, so Shown("FixWindow") in the tests reads the same
		// object that FixWindow hides.
		carState.FixMessage = Window("FixWindow", false);
		carState.FixWindow = carState.FixMessage.gameObject;
		carState.PhoneButton = With<UIButton>("Phone").gameObject;
		carState.FreeEuroButton = With<UIButton>("FreeEuro").gameObject;
		carState.TopPanel = panel.gameObject;

		// Only the career window starts shown. The fix and reward windows start hidden.
		career.WindowMessage = Window("CareerWindow", true);
		career.CareerWindow = career.WindowMessage.gameObject;
		career.carState = carState;
		career.DisableButtons = locked;

		rewardControl.CurrentDay = Window("RewardWindow", false);
		rewardControl.RewardWindow = rewardControl.CurrentDay.gameObject;
		// Index i holds day i+1: Days[0] is the object "Day1", with the text "Day 1".
		rewardControl.Days = new UILabel[5];
		for (int i = 0; i < rewardControl.Days.Length; i++)
		{
			rewardControl.Days[i] = With<UILabel>("Day" + (i + 1));
			rewardControl.Days[i].text = "Day " + (i + 1);
		}
		// The reward script holds the career script's own window object, so accepting a reward can
		// show it again, as the garage tests expect.
		rewardControl.CareerWindow = career.CareerWindow;
		rewardControl.DisableButtons = locked;
		rewardControl.TopPanel = panel.gameObject;

		// An unset "PlayerCar" reads as 0, and any value but 1 gives the first car.
		PlayerCar(PlayerPrefs.GetInt("PlayerCar"), "Car");
		// The tagged object lets FindGameObjectWithTag("Reward") find a pending reward. It exists
		// only when the load command ends in "reward".
		if (reward)
			new GameObject("Reward").tag = "Reward";
	}

	/// <summary>
	/// All cars, spoilers and rims are built as inactive prefabs. Tests then find the rival under
	/// the "(Clone)" name that Object.Instantiate gives its active copy.
	/// </summary>
	public static void HalfMileTrack()
	{
		GameObject race = new GameObject("Race");
		RaceSpawn spawn = race.AddComponent<RaceSpawn>();
		race.AddComponent<Collider>();
		race.AddComponent<AudioSource>();

		// The index in Cars matches the PlayerCar index: 0 is the first car and 1 the second.
		spawn.Cars = new GameObject[] { Prefab(PlayerCar(0, "Car0")), Prefab(PlayerCar(1, "Car1")) };
		spawn.OpponentCars = new GameObject[14];
		for (int i = 0; i < spawn.OpponentCars.Length; i++)
			spawn.OpponentCars[i] = Prefab(CarObject("Opponent" + i, "Opponent", 180 + 10 * i, 120 + 15 * i, 1250, 4, 1 + i / 3, 10000 + 5000 * i));
		spawn.BossCars = new GameObject[5];
		for (int i = 0; i < spawn.BossCars.Length; i++)
			spawn.BossCars[i] = Prefab(CarObject("Boss" + i, "Opponent", 180 + 30 * i, 110 + 60 * i, 1300, 5, 1 + i, 50000 + 20000 * i));
		spawn.Spoilers = new GameObject[5];
		spawn.Rims = new GameObject[5];
		for (int i = 0; i < spawn.Spoilers.Length; i++)
		{
			spawn.Spoilers[i] = Prefab(new GameObject("Spoiler" + i));
			spawn.Rims[i] = Prefab(new GameObject("Rims" + i));
		}
		spawn.PlayerSpawn = new GameObject("PlayerSpawn").transform;
		spawn.OpponentSpawn = new GameObject("OpponentSpawn").transform;
		// The rival starts 4 units across from the player, at the same z.
		spawn.OpponentSpawn.position = new Vector3(4, 0, 0);

		GameObject timerObject = new GameObject("Timer");
		Timer timer = timerObject.AddComponent<Timer>();
		timer.Label = timerObject.AddComponent<UILabel>();
		timerObject.AddComponent<Collider>();
		timer.control = race;
		// This must be set before Line is called, because Line copies spawn.Timer and spawn.script
		// into each RaceTimer. Set later, they would be copied as null.
		spawn.Timer = timerObject;

		spawn.script = With<OpponentControl>("Opponent");
		spawn.script.script = spawn;
		// The start trigger sits at z 3 and the finish at 408. The track 22 test reads the finish
		// at 809, so 408 is only its position as built.
		Line("Start", 3, spawn).isStart = true;
		RaceTimer finish = Line("Finish", 408, spawn);
		finish.isFinish = true;
		spawn.Finish = finish.gameObject;

		ShiftIndicator indicator = With<ShiftIndicator>("ShiftIndicator");
		indicator.script = spawn;
		indicator.Indicator = With<UISprite>("ShiftLight");

		spawn.Speed = With<UILabel>("Speed");
		spawn.CurrentGearLabel = With<UILabel>("Gear");
		spawn.ShiftMessage = With<UILabel>("ShiftMessage");
		spawn.ShiftMessage.gameObject.SetActive(false);
		spawn.StartCounterLabel = With<UILabel>("StartCounter");
		// The arrow is a bare object. Program.Show prints its z rotation.
		spawn.Arrow = new GameObject("Arrow");
		spawn.NOSButton = With<UIButton>("NOS");
		spawn.NOSSound = With<AudioSource>("NOSSound");
		spawn.RaceEndedLabel = Window("RaceEndedWindow", false);
		spawn.RaceEndedWindow = spawn.RaceEndedLabel.gameObject;
		spawn.TutorialWindow = With<UIButton>("TutorialWindow").gameObject;
		spawn.TutorialWindow.SetActive(false);
		spawn.DistanceSlider = With<UISprite>("DistanceSlider");
		spawn.MainPoints = new GameObject("MainPoints");
	}

	static T With<T>(string name) where T : Component, new()
	{
		// The GameObject constructor adds every new object to Scene.objects, so Program.Find can
		// reach each widget by its name.
		return new GameObject(name).AddComponent<T>();
	}

	// A window carries its message label, so that a hidden window hides its text.
	static UILabel Window(string name, bool shown)
	{
		UILabel message = With<UILabel>(name);
		message.gameObject.SetActive(shown);
		return message;
	}

	static GameObject Prefab(GameObject o)
	{
		o.SetActive(false);
		return o;
	}

	// The player's cars, by PlayerPrefs "PlayerCar".
	static GameObject PlayerCar(int index, string name)
	{
		// Index 1 is the second car, and every other value gives the first.
		if (index == 1)
			return CarObject(name, "Car", 240, 220, 1350, 5, 3, 40000);
		return CarObject(name, "Car", 200, 150, 1200, 4, 2, 20000);
	}

	static GameObject CarObject(string name, string tag, float maxSpeed, float power, float weight, int gears, int carClass, int coast)
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		Car car = o.AddComponent<Car>();
		car.MaxSpeed = maxSpeed;
		car.Power = power;
		car.Weight = weight;
		car.Gears = gears;
		car.Class = carClass;
		car.Coast = coast;
		car.Body = new GameObject(name + "Body");
		car.FrontWheels = new GameObject(name + "FrontWheels");
		car.BackWheels = new GameObject(name + "BackWheels");
		car.FrontLights = Prefab(new GameObject(name + "FrontLights"));
		car.SpoilerPos = new GameObject(name + "SpoilerPos").transform;
		car.WheelPos = new Transform[4];
		for (int i = 0; i < car.WheelPos.Length; i++)
			car.WheelPos[i] = new GameObject(name + "Wheel" + i).transform;
		car.SuspentionPos = new float[] { 0.5f, 0.45f, 0.4f, 0.35f };
		// Neon is the Light on an inactive object, not the object itself.
		car.Neon = Prefab(new GameObject(name + "Neon")).AddComponent<Light>();
		car.CarPaint = new Material();
		car.GlassColor = new Material();
		// The body's mass is the car's weight, so AddForce in Force mode divides by it, while
		// Acceleration mode leaves it out.
		o.AddComponent<Rigidbody>().mass = weight;
		o.AddComponent<Collider>();
		o.AddComponent<AudioSource>().enabled = false;
		return o;
	}

	static RaceTimer Line(string name, float z, RaceSpawn spawn)
	{
		GameObject line = new GameObject(name);
		line.transform.position = new Vector3(0, 0, z);
		// A trigger collider makes Scene.Physics send OnTriggerEnter to this object when a body
		// crosses its z.
		line.AddComponent<Collider>().isTrigger = true;
		RaceTimer timer = line.AddComponent<RaceTimer>();
		timer.script = spawn;
		timer.Timer = spawn.Timer;
		timer.opponentScript = spawn.script;
		return timer;
	}
}
