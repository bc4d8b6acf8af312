/*
 * Tests of the garage screen, played through Program.Run one command at a time: each test sets
 * saved values, loads the garage, presses buttons on the "Garage" object and checks labels, widget
 * states and PlayerPrefs. The base class's constructor clears the save first. StoreInventory
 * balances are not cleared between tests, so any check on euros is made relative to the balance
 * before the step.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	[Fact]
	public void RepairCostsByWearAndIsPaidOnlyWithEnoughMoney()
	{
		// With wear 40 the repair costs 600, so 5000 less 600 leaves the 4400 that the top panel
		// shows after FixCar.
		Run("set CarState 40", "set Rubels 5000", "load Garage", "press Garage FixButtonPressed");
		Assert.Equal("Repair coast is 600 [00FFCA]RUR[FFFFFF].", Label("FixWindow"));
		Run("press Garage FixCar");
		Assert.Equal("4400", Label("Rubels"));
		Assert.Equal(1f, Find<UISprite>("CarState").fillAmount);
		Assert.False(Shown("FixWindow"));

		// With 100 Rubels, FixCar adds a red line to the message, and neither the money nor the
		// wear changes.
		Run("set CarState 40", "set Rubels 100", "load Garage", "press Garage FixButtonPressed", "press Garage FixCar");
		Assert.Equal("Repair coast is 600 [00FFCA]RUR[FFFFFF].\n[FF0000]Not enough money!", Find<CarStateScript>("Garage").FixMessage.text);
		Assert.Equal(100, PlayerPrefs.GetInt("Rubels"));
		Assert.Equal(40, PlayerPrefs.GetInt("CarState"));

		// Switching language alone changes no text; the message is written again in Russian only
		// when the window is opened again.
		Run("lang Russian", "press Garage FixButtonPressed");
		Assert.StartsWith("Стоимость ремонта\n600", Label("FixWindow"));
	}

	[Fact]
	public void CareerStepsShowTheirMessageAndMoveOn()
	{
		// Wear 80 with no career step saved opens the first career message, and Play stays locked
		// until StartEvent, which zeroes the wear bar and saves Career as 1.
		Run("set FirstTime 1", "set CarState 80", "load Garage");
		Assert.Equal("Your car is worn out. Repair it to start your career!", Label("CareerWindow"));
		Assert.False(Find<UIButton>("Play").isEnabled);
		Run("press Garage StartEvent");
		Assert.Equal(0f, Find<UISprite>("CarState").fillAmount);
		Assert.True(Find<UIButton>("Play").isEnabled);
		Assert.False(Shown("CareerWindow"));
		Assert.Equal(1, PlayerPrefs.GetInt("Career"));

		// Bosses 1 shows no career window, but Bosses 2 offers the half-mile race. Its StartEvent
		// saves Track 33 and loads HalfMileTrack, which Program.Run builds after the command.
		Run("set Bosses 1", "load Garage");
		Assert.False(Shown("CareerWindow"));
		Run("set Bosses 2", "load Garage");
		Assert.Equal("The half-mile race awaits you!", Label("CareerWindow"));
		Run("press Garage StartEvent");
		Assert.Equal(33, PlayerPrefs.GetInt("Track"));
		Assert.NotNull(Program.Find("Race"));

		// Career 21 shows the win message, and after StartEvent a reload shows no window and
		// leaves Play enabled.
		Run("set Career 21", "load Garage");
		Assert.Equal("You won the half-mile race!", Label("CareerWindow"));
		Run("press Garage StartEvent", "load Garage");
		Assert.False(Shown("CareerWindow"));
		Assert.True(Find<UIButton>("Play").isEnabled);
	}

	[Fact]
	public void DailyRewardPaysItsDayOnce()
	{
		// A fresh "Reward"-tagged object makes the first day's reward show as 1, and accepting it
		// pays 1000 Rubels and leaves no tagged object.
		Run("set FirstTime 1", "set Career 2", "set Rubels 0", "load Garage reward");
		Assert.Equal("1", Label("RewardWindow"));
		Assert.Equal(new Color(0, 1, 202/255f), Find<UILabel>("Day1").color);
		Run("press Garage AcceptReward");
		Assert.Equal("1000", Label("Rubels"));
		Assert.False(Shown("RewardWindow"));
		Assert.Null(GameObject.FindGameObjectWithTag("Reward"));

		int euros = StoreInventory.GetItemBalance("currency_euro");
		// With "rst" at 4 the reward is 5 euros, compared with the balance read just before.
		Run("set rst 4", "load Garage reward", "press Garage AcceptReward");
		Assert.Equal((euros + 5).ToString(), Label("Euro"));

		// The career window is hidden by hand, so that showing it again can only be the work of
		// AcceptReward.
		Run("set Career 1", "set Bosses 2", "load Garage reward");
		Program.Find("CareerWindow").SetActive(false);
		Run("press Garage AcceptReward");
		Assert.True(Shown("CareerWindow"));
	}
}
