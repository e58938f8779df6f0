/*
 * The constructor resets the scene, its time and invoke list, and the network, input and
 * difficulty settings before each test. GlobalDayNight and GlobalGameSession.gLoad are not reset,
 * so the tests that read them set or produce them first. Small helpers each build one instrument
 * on its own object with its sim source and needles, and some of them step a short while before
 * returning. Each test then checks a needle's z angle, a tape's _MainTex offset, a text or a
 * published value against a fixed expectation, with the tolerance given as decimal places or as an
 * absolute amount.
 */
using UnityEngine;
using Xunit;

// Each test builds its objects on a fresh scene, steps the frame loop at 50 steps a second and
// reads what the instrument shows. Tests of one class run one after another.
public class InstrumentTests
{
	public InstrumentTests ()
	{
		EngineLoop.Reset ();
		GlobalNetwork.isNoFuelDisplay = false;
		GlobalInput.easyFlightModel = false;
		GlobalDifficulty.fuelConsumptionScale = 1f;
	}

	/// <summary>
	/// Steps while i &lt; seconds × 50, so Run(0.1f) is 5 steps and Run(1f) is 50; each step
	/// advances 0.02 s.
	/// </summary>
	static void Run (float seconds)
	{
		for (int i = 0; i < seconds * 50; i++) { EngineLoop.Step (0.02f); }
	}

	static T Add<T> () where T : Component, new()
	{
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}

	static GameObject Needle ()
	{
		return new GameObject ("needle");
	}

	static TextMesh Text ()
	{
		return Add<TextMesh> ();
	}

	static float Z (GameObject needle)
	{
		return needle.transform.localEulerAngles.z;
	}

	/// <summary>
	/// Steps 0.1 s so that Start and a few updates have run before the offset is read.
	/// </summary>
	static ASI_TAPE_UV Tape (float fwdAirspeed)
	{
		ASI_TAPE_UV tape = Add<ASI_TAPE_UV> ();
		tape.aircraft = Add<SimAircraft> ();
		tape.aircraft.fwdAirspeed = fwdAirspeed;
		tape.objTape = Add<Renderer> ();
		tape.minimumSpd = 50f;
		Run (0.1f);
		return tape;
	}

	/// <summary>
	/// Builds the pair that CABIN_PRESS_DIFF needs: first the cabin gauge whose pressureDiff it
	/// reads, then the difference gauge with UnitPerDash 0.1 and four entries. Both are stepped for
	/// half a second.
	/// </summary>
	static CABIN_PRESS_DIFF Cabin (float altitude)
	{
		CABIN_PRESS cabin = Add<CABIN_PRESS> ();
		cabin.simAircraft = Add<SimAircraft> ();
		cabin.simAircraft.altitude = altitude;
		cabin.objIndicator = Needle ();
		cabin.dataTable = new float[] { 0f, 10f, 20f, 30f, 40f, 50f, 60f, 70f, 80f, 90f, 100f };
		CABIN_PRESS_DIFF diff = Add<CABIN_PRESS_DIFF> ();
		diff.cabinPressure = cabin;
		diff.objIndicator = Needle ();
		diff.UnitPerDash = 0.1f;
		diff.dataTable = new float[] { 5f, 10f, 20f, 30f };
		Run (0.5f);
		return diff;
	}

	/// <summary>
	/// Leaves the engine and UnitPerDash to each test; the table runs from 0 to 40 in steps of 10.
	/// </summary>
	static EngineRPM Tachometer ()
	{
		EngineRPM rpm = Add<EngineRPM> ();
		rpm.objIndicator = Needle ();
		rpm.speedTable = new float[] { 0f, 10f, 20f, 30f, 40f };
		return rpm;
	}

	/// <summary>
	/// The aircraft faces yaw 90 and moves 10 along +X. turnPoints is used as given, whether empty
	/// or holding null slots.
	/// </summary>
	static GPSsimple Gps (params Transform[] turnPoints)
	{
		SimAircraft aircraft = Add<SimAircraft> ();
		aircraft.myRigid = aircraft.gameObject.AddComponent<Rigidbody> ();
		aircraft.myRigid.velocity = new Vector3 (10f, 0f, 0f);
		aircraft.transform.localEulerAngles = new Vector3 (0f, 90f, 0f);
		GPSsimple gps = aircraft.gameObject.AddComponent<GPSsimple> ();
		gps.aircraft = aircraft;
		gps.turnPoints = turnPoints;
		gps.textTrack = Text ();
		gps.textTP = Text ();
		gps.textDist = Text ();
		gps.textBrg = Text ();
		Run (0.1f);
		return gps;
	}

	static Gmeter Gmeter (float weightY)
	{
		// Camera.main finds this object by its MainCamera tag.
		new GameObject ("camera").AddComponent<Camera> ().gameObject.tag = "MainCamera";
		Gmeter gmeter = Add<Gmeter> ();
		// The weight's height sets the g that the meter reads: y -3 gives 3 in the tests below.
		gmeter.tweight = new GameObject ("weight").transform;
		gmeter.tweight.localPosition = new Vector3 (0f, weightY, 0f);
		gmeter.tNeedle = Needle ().transform;
		return gmeter;
	}

	static GunsightRangeProjector Gunsight ()
	{
		// A distance of 500 with rangeFactor 100 gives the height of 0.2 that the test expects,
		// which is 100 / 500.
		GunsightRangeProjector sight = Add<GunsightRangeProjector> ();
		sight.rangeDisplay = Add<SimRangeDisplay> ();
		sight.rangeDisplay.distance = 500f;
		sight.rangeDisplay.radarRange = 1000f;
		sight.diamonds = new[] { Needle ().transform };
		sight.rangeFactor = 100f;
		Run (0.1f);
		return sight;
	}

	[Fact]
	public void ASI_shows_the_airspeed_in_knots_through_its_table ()
	{
		ASI asi = Add<ASI> ();
		asi.aircraft = Add<SimAircraft> ();
		asi.aircraft.fwdAirspeed = 100f;
		asi.objIndicator = Needle ();
		asi.speedTable = new float[] { 0f, 40f, 80f, 120f };
		Run (0.1f);
		Assert.Equal (77.754, Z (asi.objIndicator), 2);
	}

	[Fact]
	public void ASI_TAPE_UV_scrolls_by_the_airspeed_above_its_minimum ()
	{
		Assert.Equal (-0.057754, Tape (100f).objTape.material.GetTextureOffset ("_MainTex").y, 5);
	}

	[Fact]
	public void CABIN_PRESS_holds_the_cabin_at_its_cap_and_publishes_the_difference ()
	{
		// At 12000 the test expects the cabin needle at 90, which is entry 9 of a table 10 apart,
		// and a published difference of 0.25.
		CABIN_PRESS cabin = Cabin (12000f).cabinPressure;
		Assert.Equal (90, Z (cabin.objIndicator), 3);
		Assert.Equal (0.25, cabin.pressureDiff, 5);
	}

	[Fact]
	public void CABIN_PRESS_DIFF_shows_the_published_difference ()
	{
		// A difference of 0.25 with UnitPerDash 0.1 is 2.5 entries, halfway between 20 and 30 in
		// {5, 10, 20, 30}, giving 25.
		Assert.Equal (25, Z (Cabin (12000f).objIndicator), 3);
	}

	[Fact]
	public void CLOCK_sets_its_needles_from_the_time_of_day_after_one_second ()
	{
		// 3.25 hours with 15 minutes: the expected 97.5 is 3.25 × 30 and the expected 90 is 15 ×
		// 6.
		GlobalDayNight.timeOfDay = 3.25f;
		GlobalDayNight.timeOfDay_min = 15f;
		CLOCK clock = Add<CLOCK> ();
		clock.tHourNeedle = Needle ().transform;
		clock.tMinNeedle = Needle ().transform;
		// After 0.9 s (45 steps) the minute needle is still at 0; by 1.1 s it has moved.
		Run (0.9f);
		Assert.Equal (0, clock.tMinNeedle.localEulerAngles.z, 3);
		Run (0.2f);
		Assert.Equal (97.5, clock.tHourNeedle.localEulerAngles.z, 3);
		Assert.Equal (90, clock.tMinNeedle.localEulerAngles.z, 3);
	}

	[Fact]
	public void Chronometer_counts_the_seconds_as_minutes_and_seconds ()
	{
		Chronometer chrono = Add<Chronometer> ();
		chrono.textLCD = Text ();
		// 3050 steps, after which the test expects 01:00.
		Run (61f);
		Assert.Equal ("01:00", chrono.textLCD.text);
	}

	[Fact]
	public void Compass_turns_its_card_to_the_heading_less_the_offset ()
	{
		Compass compass = Add<Compass> ();
		compass.tAircraft = new GameObject ("aircraft").transform;
		compass.tAircraft.localEulerAngles = new Vector3 (0f, 30f, 0f);
		compass.tIndicator = Needle ().transform;
		compass.offset = 10f;
		Run (0.1f);
		// The heading of 30 less the offset of 10 gives 20.
		Assert.Equal (20, compass.tIndicator.localEulerAngles.y, 3);
	}

	[Fact]
	public void EngineRPM_shows_the_engine_speed_on_both_needles ()
	{
		EngineRPM rpm = Tachometer ();
		rpm.engine = Add<SimTurbineEngine> ();
		rpm.engine.engineRPM = 2500f;
		rpm.UnitPerDash = 1000f;
		rpm.objIndicator1 = Needle ().transform;
		Run (0.1f);
		// 2500 over UnitPerDash 1000 is 2.5 entries, halfway between 20 and 30.
		Assert.Equal (25, Z (rpm.objIndicator), 3);
		Assert.Equal (25, Z (rpm.objIndicator1.gameObject), 3);
	}

	[Fact]
	public void EngineRPM_in_debug_holds_the_multiplied_inspector_value ()
	{
		EngineRPM rpm = Tachometer ();
		rpm.debug = true;
		// In debug the inspector speed of 100 and RPM_multiply of 2 are used, with no engine set.
		rpm.speed = 100f;
		rpm.RPM_multiply = 2f;
		Run (1f);
		Assert.Equal (20, Z (rpm.objIndicator), 3);
	}

	[Fact]
	public void ExhaustTemp_shows_the_temperature_through_its_table ()
	{
		ExhaustTemp egt = Add<ExhaustTemp> ();
		egt.exhaustTemp = Add<SimEngineExhaustTemp> ();
		egt.exhaustTemp.exhaustTemp = 450f;
		egt.objIndicator = Needle ();
		egt.tempTable = new float[] { 0f, 10f, 20f, 30f, 40f, 50f, 60f };
		Run (0.1f);
		Assert.Equal (45, Z (egt.objIndicator), 3);
	}

	[Fact]
	public void FUEL_eases_its_needle_to_the_fuel_on_board ()
	{
		FUEL fuel = Add<FUEL> ();
		fuel.fuelCons = Add<SimFuelConsumption> ();
		fuel.fuelCons.currentIntFuel = 1000f;
		fuel.tNeedle = Needle ().transform;
		Run (60f);
		// Checks 100.571 to two decimal places after 60 s of easing.
		Assert.Equal (100.571, fuel.tNeedle.localEulerAngles.z, 2);
	}

	[Fact]
	public void FUEL_hides_txtFuel_through_the_network_setting_and_shows_it_when_destroyed ()
	{
		GlobalNetwork.isNoFuelDisplay = true;
		// Created before FUEL; the test expects FUEL to hide it within 5 steps and show it again
		// when FUEL's object is destroyed.
		GameObject text = new GameObject ("txtFuel");
		FUEL fuel = Add<FUEL> ();
		fuel.fuelCons = Add<SimFuelConsumption> ();
		fuel.tNeedle = Needle ().transform;
		Run (0.1f);
		Assert.False (text.activeSelf);
		Object.Destroy (fuel.gameObject);
		Assert.True (text.activeSelf);
	}

	static FUEL_FLOW FuelFlow ()
	{
		FUEL_FLOW flow = Add<FUEL_FLOW> ();
		flow.simFuelConsump = Add<SimFuelConsumption> ();
		flow.simFuelConsump.flowRate_kg_per_hour = 3000f;
		flow.objIndicator = Needle ();
		flow.UnitPerDash = 1000f;
		// 3000 over UnitPerDash 1000 is entry 3, which is 90.
		flow.dataTable = new float[] { 0f, 30f, 60f, 90f, 120f };
		return flow;
	}

	static FUEL_QUAN FuelQuantity ()
	{
		FUEL_QUAN quan = Add<FUEL_QUAN> ();
		quan.simFuelConsump = Add<SimFuelConsumption> ();
		quan.simFuelConsump.currentIntFuel = 1000f;
		quan.simFuelConsump.fuelDensity = 0.8f;
		quan.objIndicator = Needle ();
		quan.UnitPerDash = 1000f;
		quan.dataTable = new float[] { 0f, 50f, 100f };
		return quan;
	}

	[Fact]
	public void FUEL_FLOW_eases_its_needle_to_the_flow ()
	{
		FUEL_FLOW flow = FuelFlow ();
		Run (20f);
		Assert.Equal (90, Z (flow.objIndicator), 2);
	}

	[Fact]
	public void FUEL_QUAN_eases_its_needle_to_the_scaled_quantity ()
	{
		// Scale 0.5 halves the reading: the reversed test below, at scale 1, expects 88 degrees
		// the other way.
		GlobalDifficulty.fuelConsumptionScale = 0.5f;
		FUEL_QUAN quan = FuelQuantity ();
		Run (20f);
		Assert.Equal (44, Z (quan.objIndicator), 2);
	}

	[Fact]
	public void Reversed_fuel_needles_rest_at_the_negated_table_angle ()
	{
		FUEL_FLOW flow = FuelFlow ();
		flow.isReverse = true;
		FUEL_QUAN quan = FuelQuantity ();
		quan.isReverse = true;
		Run (20f);
		Assert.Equal (270, Z (flow.objIndicator), 2);
		// Angles of -90 and -88 read back in 0..360 as 270 and 272.
		Assert.Equal (272, Z (quan.objIndicator), 2);
	}

	[Fact]
	public void GPSsimple_shows_track_home_distance_and_bearing ()
	{
		GameObject home = new GameObject ("HOME");
		home.tag = "wpHome";
		// HOME lies about 1414 m away, at 45 degrees from +Z toward +X, while the aircraft faces
		// yaw 90.
		home.transform.localPosition = new Vector3 (1000f, 0f, 1000f);
		// One null slot, as Program builds slot 0.
		GPSsimple gps = Gps (new Transform[1]);
		Assert.Equal (new[] { "090", "HOME", " 0.8", "315" }, new[] { gps.textTrack.text, gps.textTP.text, gps.textDist.text, gps.textBrg.text });
	}

	[Fact]
	public void GPSsimple_with_an_empty_route_shows_blanks_and_the_track ()
	{
		GPSsimple gps = Gps ();
		// With no slots every text is blank except the track, which still shows 090.
		Assert.Equal (new[] { "090", "__________", "____", "___" }, new[] { gps.textTrack.text, gps.textTP.text, gps.textDist.text, gps.textBrg.text });
	}

	[Fact]
	public void Gmeter_publishes_the_smoothed_g_and_turns_its_needle ()
	{
		Gmeter gmeter = Gmeter (-3f);
		// 30 s of steps lets the smoothed value settle to 3 within three decimals.
		Run (30f);
		Assert.Equal (3, GlobalGameSession.gLoad, 3);
		Assert.Equal (137.313, gmeter.tNeedle.localEulerAngles.z, 2);
	}

	[Theory]
	[InlineData (-8f, 5f, 228.855)]
	[InlineData (4f, -2f, 268.458)]
	public void Gmeter_clamps_to_minG_and_maxG (float weightY, float g, double needle)
	{
		// A weight at -8 reads as 5 and a weight at 4 reads as -2, the limits that the test
		// expects.
		Gmeter gmeter = Gmeter (weightY);
		Run (30f);
		Assert.Equal (g, GlobalGameSession.gLoad, 3);
		Assert.Equal (needle, gmeter.tNeedle.localEulerAngles.z, 0.01);
	}

	[Fact]
	public void Gmeter_stops_and_publishes_zero_once_the_pilot_ejected ()
	{
		GameObject cockpit = new GameObject ("cockpit");
		Gmeter gmeter = Gmeter (-3f);
		// Made a child of cockpit so that the broadcast below reaches it.
		gmeter.transform.parent = cockpit.transform;
		Run (1f);
		float angle = gmeter.tNeedle.localEulerAngles.z;
		cockpit.transform.BroadcastMessage ("PilotEjected", null, SendMessageOptions.DontRequireReceiver);
		Run (1f);
		Assert.Equal (0f, GlobalGameSession.gLoad);
		// The needle holds the angle it had when the message came.
		Assert.Equal (angle, gmeter.tNeedle.localEulerAngles.z);
	}

	[Fact]
	public void Gmeter_enables_its_weight_after_five_seconds ()
	{
		Gmeter gmeter = Gmeter (-1f);
		// After 245 steps the weight is still inactive; at 5.1 s it is active.
		Run (4.9f);
		Assert.False (gmeter.tweight.gameObject.activeSelf);
		Run (0.2f);
		Assert.True (gmeter.tweight.gameObject.activeSelf);
	}

	[Fact]
	public void Gmeter_TAPE_scrolls_by_the_g_load ()
	{
		Gmeter_TAPE tape = Add<Gmeter_TAPE> ();
		tape.gMeter = Gmeter (-3f);
		tape.objTape = Add<Renderer> ();
		Run (30f);
		// At a g of 3 the test expects an offset of 0.12.
		Assert.Equal (0.12, tape.objTape.material.GetTextureOffset ("_MainTex").y, 3);
	}

	[Fact]
	public void GunsightRangeProjector_raises_the_diamonds_by_the_inverse_distance ()
	{
		Assert.Equal (0.2, Gunsight ().diamonds[0].localPosition.y, 5);
	}

	[Fact]
	public void GunsightRangeProjector_does_nothing_in_the_easy_flight_model ()
	{
		// In the easy flight model the diamonds stay at their starting height.
		GlobalInput.easyFlightModel = true;
		Assert.Equal (0, Gunsight ().diamonds[0].localPosition.y);
	}

	[Theory]
	[InlineData (-50f, 10f)]
	[InlineData (1000f, 40f)]
	public void Table_lookup_clamps_at_both_ends (float speed, float angle)
	{
		// Below the first entry the needle rests at 10, and above the last entry it rests at 40.
		ASI asi = Add<ASI> ();
		asi.debug = true;
		asi.speed = speed;
		asi.objIndicator = Needle ();
		asi.speedTable = new float[] { 10f, 20f, 30f, 40f };
		Run (0.1f);
		Assert.Equal (angle, Z (asi.objIndicator), 3);
	}

	[Theory]
	[InlineData (1000f, -0.54)]
	[InlineData (20f, 0)]
	public void Airspeed_tape_caps_at_maxSpd_and_rests_below_its_minimum (float fwdAirspeed, double offset)
	{
		// 1000 reaches the cap at -0.54; 20 is under minimumSpd 50 and leaves 0.
		Assert.Equal (offset, Tape (fwdAirspeed).objTape.material.GetTextureOffset ("_MainTex").y, 5);
	}

	[Fact]
	public void Cabin_at_altitude_zero_has_no_difference ()
	{
		CABIN_PRESS_DIFF diff = Cabin (0f);
		Assert.Equal (0f, diff.cabinPressure.pressureDiff);
		// With no difference the needle rests at the first entry, 5.
		Assert.Equal (5, Z (diff.objIndicator), 3);
	}
}
