/*
 * Arguments are parsed into a table of named numbers with defaults, plus a route of wp=name:x:z
 * points and one time=h:m value. Any unknown name or unparsable number ends the run with exit code
 * 2 before any object is made. The numbers then go three ways: into the static game settings, into
 * the fields of the sim components on one aircraft object, and into that object's transform. Every
 * instrument hangs as a child under the aircraft and is wired to the sim component it reads, so
 * one broadcast or one Destroy on the aircraft reaches them all. After the loop each needle angle,
 * tape offset or text is printed, then the aircraft is destroyed to show what that does to
 * txtFuel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: builds one cockpit, as a scene would hold it, from a flight state given as
/// name=value arguments, runs the frame loop of the stand-in engine at 50 steps a second and
/// prints what each instrument shows.
/// </summary>
static class Program
{
	static int Main (string[] args)
	{
		// Every accepted name has a default here, and a name=value argument may only overwrite one
		// of these keys. The flags easy, nofueldisplay and eject count as on only when exactly 1,
		// and seconds=60 gives 3000 steps.
		Dictionary<string, float> state = new Dictionary<string, float> {
			["speed"] = 0f, ["heading"] = 0f, ["altitude"] = 0f, ["x"] = 0f, ["z"] = 0f,
			["rpm"] = 0f, ["egt"] = 0f, ["fuel"] = 0f, ["flow"] = 0f, ["density"] = 0.8f, ["g"] = 1f,
			["range"] = 0f, ["radar"] = 0f, ["easy"] = 0f, ["nofueldisplay"] = 0f, ["fuelscale"] = 1f,
			["tp"] = 0f, ["eject"] = 0f, ["seconds"] = 60f,
		};
		float hours = 0f, minutes = 0f;
		List<(string name, float x, float z)> waypoints = new List<(string, float, float)> ();
		foreach (string arg in args) {
			// Splits at the first '=' only, so a value may itself hold '='. An argument without
			// '=' gets an empty value, which never parses, so it is reported as not a number
			// unless its name is unknown.
			string[] pair = arg.Split ('=', 2);
			string value = pair.Length > 1 ? pair[1] : "";
			string[] parts = value.Split (':');
			bool ok;
			if (pair[0] == "wp") {
				float x = 0f, z = 0f;
				// A waypoint needs exactly three colon parts: wp=A:100:-250 gives A at x 100, z
				// -250. The non-short-circuit & tries both numbers.
				ok = parts.Length == 3 && Number (parts[1], out x) & Number (parts[2], out z);
				if (ok) { waypoints.Add ((parts[0], x, z)); }
			} else if (pair[0] == "time") {
				// time=3:15 gives hours 3.25 and minutes 15: hours carries the fraction of the
				// hour, while minutes stays whole, and both go to the day-night settings.
				ok = parts.Length == 2 && Number (parts[0], out hours) & Number (parts[1], out minutes);
				hours += minutes / 60f;
			} else if (!state.ContainsKey (pair[0])) {
				Console.Error.WriteLine ("unknown name: " + pair[0]);
				return 2;
			} else {
				// The value is stored even when parsing failed, but the check below then ends the
				// run.
				ok = Number (value, out float number);
				state[pair[0]] = number;
			}
			if (!ok) {
				Console.Error.WriteLine ("not a number: " + arg);
				return 2;
			}
		}

		// Settings go in before the first step, since Awake and Start of every behaviour run
		// inside EngineLoop.Step and may read them there.
		GlobalDayNight.timeOfDay = hours;
		GlobalDayNight.timeOfDay_min = minutes;
		GlobalNetwork.isNoFuelDisplay = state["nofueldisplay"] == 1f;
		GlobalInput.easyFlightModel = state["easy"] == 1f;
		GlobalDifficulty.fuelConsumptionScale = state["fuelscale"];

		// Camera.main looks this object up by its MainCamera tag.
		new GameObject ("Main Camera").AddComponent<Camera> ().gameObject.tag = "MainCamera";
		// HOME carries the wpHome tag, as in the GPS test, and stays at the world origin.
		new GameObject ("HOME").tag = "wpHome";
		// txtFuel is a root object, not under the aircraft, so it outlives Destroy(aircraft) and
		// its activeSelf can still be printed afterwards.
		GameObject txtFuel = new GameObject ("txtFuel");
		txtFuel.AddComponent<TextMesh> ();

		// Every sim component sits on this one object and every instrument is a child of its
		// transform, so BroadcastMessage from cockpit and Destroy(aircraft) reach them all.
		GameObject aircraft = new GameObject ("aircraft");
		Transform cockpit = aircraft.transform;
		SimAircraft sim = aircraft.AddComponent<SimAircraft> ();
		sim.fwdAirspeed = state["speed"];
		sim.altitude = state["altitude"];
		sim.myRigid = aircraft.AddComponent<Rigidbody> ();
		// The heading in degrees becomes a velocity in the X-Z plane, with 0 along +Z and 90 along
		// +X: heading=90 and speed=10 give (10, 0, about 0).
		float heading = state["heading"] * MathF.PI / 180f;
		sim.myRigid.velocity = new Vector3 (MathF.Sin (heading), 0f, MathF.Cos (heading)) * state["speed"];
		SimTurbineEngine engine = aircraft.AddComponent<SimTurbineEngine> ();
		engine.engineRPM = state["rpm"];
		SimEngineExhaustTemp exhaust = aircraft.AddComponent<SimEngineExhaustTemp> ();
		exhaust.exhaustTemp = state["egt"];
		SimFuelConsumption fuelCons = aircraft.AddComponent<SimFuelConsumption> ();
		fuelCons.currentIntFuel = state["fuel"];
		fuelCons.flowRate_kg_per_hour = state["flow"];
		fuelCons.fuelDensity = state["density"];
		SimRangeDisplay range = aircraft.AddComponent<SimRangeDisplay> ();
		range.distance = state["range"];
		range.radarRange = state["radar"];

		ASI asi = Instrument<ASI> (cockpit);
		asi.aircraft = sim;
		asi.objIndicator = Mount ("needle", asi.transform);
		// Table(30f, 11) gives 0, 30, ..., 300.
		asi.speedTable = Table (30f, 11);

		ASI_TAPE_UV asiTape = Instrument<ASI_TAPE_UV> (cockpit);
		asiTape.aircraft = sim;
		asiTape.objTape = Mount ("tape", asiTape.transform).AddComponent<Renderer> ();

		CABIN_PRESS cabin = Instrument<CABIN_PRESS> (cockpit);
		cabin.simAircraft = sim;
		cabin.objIndicator = Mount ("needle", cabin.transform);
		cabin.dataTable = Table (20f, 16);

		CABIN_PRESS_DIFF cabinDiff = Instrument<CABIN_PRESS_DIFF> (cockpit);
		cabinDiff.cabinPressure = cabin;
		cabinDiff.objIndicator = Mount ("needle", cabinDiff.transform);
		cabinDiff.UnitPerDash = 0.1f;
		cabinDiff.dataTable = Table (30f, 11);

		CLOCK clock = Instrument<CLOCK> (cockpit);
		clock.tHourNeedle = Mount ("hour needle", clock.transform).transform;
		clock.tMinNeedle = Mount ("minute needle", clock.transform).transform;

		Chronometer chrono = Instrument<Chronometer> (cockpit);
		chrono.textLCD = Mount ("LCD", chrono.transform).AddComponent<TextMesh> ();

		Compass compass = Instrument<Compass> (cockpit);
		compass.tAircraft = cockpit;
		compass.tIndicator = Mount ("card", compass.transform).transform;

		EngineRPM rpm = Instrument<EngineRPM> (cockpit);
		rpm.engine = engine;
		rpm.objIndicator = Mount ("needle", rpm.transform);
		// This needle hangs from the cockpit itself, not from the EngineRPM object.
		rpm.objIndicator1 = Mount ("second needle", cockpit).transform;
		rpm.UnitPerDash = 1000f;
		rpm.speedTable = Table (25f, 13);

		ExhaustTemp egt = Instrument<ExhaustTemp> (cockpit);
		egt.exhaustTemp = exhaust;
		egt.objIndicator = Mount ("needle", egt.transform);
		egt.tempTable = Table (30f, 11);

		FUEL fuel = Instrument<FUEL> (cockpit);
		fuel.fuelCons = fuelCons;
		fuel.tNeedle = Mount ("needle", fuel.transform).transform;

		FUEL_FLOW flow = Instrument<FUEL_FLOW> (cockpit);
		flow.simFuelConsump = fuelCons;
		flow.objIndicator = Mount ("needle", flow.transform);
		flow.UnitPerDash = 1000f;
		flow.dataTable = Table (30f, 11);

		FUEL_QUAN quan = Instrument<FUEL_QUAN> (cockpit);
		quan.simFuelConsump = fuelCons;
		quan.objIndicator = Mount ("needle", quan.transform);
		quan.UnitPerDash = 1000f;
		quan.dataTable = Table (30f, 11);

		GPSsimple gps = Instrument<GPSsimple> (cockpit);
		gps.aircraft = sim;
		// Waypoints fill slots 1..n and slot 0 stays null; with no waypoints the array is empty.
		// In the tests, a route of one null slot shows HOME and an empty route shows blanks.
		gps.turnPoints = new Transform[waypoints.Count == 0 ? 0 : waypoints.Count + 1];
		for (int i = 0; i < waypoints.Count; i++) {
			gps.turnPoints[i + 1] = new GameObject (waypoints[i].name).transform;
			gps.turnPoints[i + 1].localPosition = new Vector3 (waypoints[i].x, 0f, waypoints[i].z);
		}
		// The cast truncates, so tp=1.9 sets curTPIndex to 1.
		gps.curTPIndex = (int)state["tp"];
		gps.textTrack = Mount ("track", gps.transform).AddComponent<TextMesh> ();
		gps.textTP = Mount ("turn point", gps.transform).AddComponent<TextMesh> ();
		gps.textDist = Mount ("distance", gps.transform).AddComponent<TextMesh> ();
		gps.textBrg = Mount ("bearing", gps.transform).AddComponent<TextMesh> ();

		Gmeter gmeter = Instrument<Gmeter> (cockpit);
		gmeter.tweight = Mount ("weight", gmeter.transform).transform;
		// The g value goes in as the weight's negated height: g=3 puts the weight at y -3, which
		// the Gmeter test expects to read as a g-load of 3.
		gmeter.tweight.localPosition = new Vector3 (0f, -state["g"], 0f);
		gmeter.tNeedle = Mount ("needle", gmeter.transform).transform;

		Gmeter_TAPE gTape = Instrument<Gmeter_TAPE> (cockpit);
		gTape.gMeter = gmeter;
		gTape.objTape = Mount ("tape", gTape.transform).AddComponent<Renderer> ();

		GunsightRangeProjector gunsight = Instrument<GunsightRangeProjector> (cockpit);
		gunsight.rangeDisplay = range;
		gunsight.diamonds = new[] { Mount ("diamond", gunsight.transform).transform, Mount ("diamond", gunsight.transform).transform };
		gunsight.rangeFactor = 100f;

		// The cockpit is placed only after every part is mounted. The parent setter keeps world
		// pose, so parts mounted while the cockpit sits unturned at the origin get zero local
		// offsets and then move with it.
		cockpit.localPosition = new Vector3 (state["x"], state["altitude"], state["z"]);
		cockpit.localEulerAngles = new Vector3 (0f, state["heading"], 0f);

		// The cast truncates: seconds=0.03 gives 1 step, and a negative value gives none.
		int steps = (int)(state["seconds"] * 50);
		for (int i = 0; i < steps; i++) {
			// PilotEjected goes out once, 50 steps (one second) before the end, at step 2950 of
			// 3000 for 60 s. With under one second it goes out at step 0, before any Awake or
			// Start.
			if (state["eject"] == 1f && i == Math.Max (steps - 50, 0)) {
				cockpit.BroadcastMessage ("PilotEjected", null, SendMessageOptions.DontRequireReceiver);
			}
			EngineLoop.Step (0.02f);
		}

		Console.WriteLine ("ASI needle " + Z (asi.objIndicator.transform));
		Console.WriteLine ("ASI_TAPE_UV tape offset " + Offset (asiTape.objTape));
		Console.WriteLine ("CABIN_PRESS needle " + Z (cabin.objIndicator.transform) + " pressureDiff " + F (cabin.pressureDiff));
		Console.WriteLine ("CABIN_PRESS_DIFF needle " + Z (cabinDiff.objIndicator.transform));
		Console.WriteLine ("CLOCK hour needle " + Z (clock.tHourNeedle) + " minute needle " + Z (clock.tMinNeedle));
		Console.WriteLine ("Chronometer " + chrono.textLCD.text);
		Console.WriteLine ("Compass card " + F (compass.tIndicator.localEulerAngles.y));
		Console.WriteLine ("EngineRPM needle " + Z (rpm.objIndicator.transform) + " second needle " + Z (rpm.objIndicator1));
		Console.WriteLine ("ExhaustTemp needle " + Z (egt.objIndicator.transform));
		Console.WriteLine ("FUEL needle " + Z (fuel.tNeedle) + " txtFuel shown " + txtFuel.activeSelf);
		Console.WriteLine ("FUEL_FLOW needle " + Z (flow.objIndicator.transform));
		Console.WriteLine ("FUEL_QUAN needle " + Z (quan.objIndicator.transform));
		Console.WriteLine ("GPSsimple track " + gps.textTrack.text + " turn point " + gps.textTP.text + " distance " + gps.textDist.text + " bearing " + gps.textBrg.text);
		Console.WriteLine ("Gmeter needle " + Z (gmeter.tNeedle) + " gLoad " + F (GlobalGameSession.gLoad));
		Console.WriteLine ("Gmeter_TAPE tape offset " + Offset (gTape.objTape));
		Console.WriteLine ("GunsightRangeProjector diamonds " + F (gunsight.diamonds[0].localPosition.y));
		// Destroy acts at once and recursively, calling OnDestroy on every behaviour under the
		// aircraft. The FUEL test expects txtFuel to be shown again once its FUEL object is
		// destroyed.
		UnityEngine.Object.Destroy (aircraft);
		Console.WriteLine ("cockpit destroyed: txtFuel shown " + txtFuel.activeSelf);
		return 0;
	}

	static bool Number (string text, out float value)
	{
		// The invariant culture makes 1.5 read the same under any locale. NumberStyles.Float
		// allows a sign, a decimal point and an exponent such as 1e3, and IsFinite rejects NaN and
		// Infinity, which TryParse accepts.
		return float.TryParse (text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && float.IsFinite (value);
	}

	static GameObject Mount (string name, Transform parent)
	{
		GameObject part = new GameObject (name);
		// Set through parent, which keeps the world pose of the new object.
		part.transform.parent = parent;
		return part;
	}

	static T Instrument<T> (Transform cockpit) where T : MonoBehaviour, new()
	{
		// The child is named after the type, as ASI or CLOCK.
		return Mount (typeof (T).Name, cockpit).AddComponent<T> ();
	}

	// Entries UnitPerDash apart, turning the needle by step each.
	static float[] Table (float step, int count)
	{
		// Entry i is i × step: Table(25f, 13) gives 0, 25, ..., 300.
		float[] table = new float[count];
		for (int i = 0; i < count; i++) { table[i] = i * step; }
		return table;
	}

	static string F (float value)
	{
		// Prints up to three decimals with trailing zeros dropped: 77.7541 prints 77.754 and 90
		// prints 90.
		return value.ToString ("0.###", CultureInfo.InvariantCulture);
	}

	static string Z (Transform needle)
	{
		// The z angle as read back, in 0..360, so a needle turned to -90 prints 270.
		return F (needle.localEulerAngles.z);
	}

	static string Offset (Renderer tape)
	{
		// An offset that was never set reads as zero.
		Vector2 offset = tape.material.GetTextureOffset ("_MainTex");
		return F (offset.x) + " " + F (offset.y);
	}
}
