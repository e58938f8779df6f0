using UnityEngine;

/// <summary>
/// Counts elapsed seconds as mm:ss, one count per updatePeriod.
/// </summary>
public class Chronometer : MonoBehaviour {
public TextMesh textLCD;
int min, sec;
int time;
public int maximumTimeInSecond = 14400; //14400 = 240 mins;, reset the value after passes;
public float updatePeriod = 1f;
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("SlowUpdate", 0f, updatePeriod);
		}
	
	void SlowUpdate () {
	// Minutes are not wrapped, so the display shows up to 240:00 before time returns to zero.
	min = time / 60;
	sec = time - min * 60;
	textLCD.text = string.Format ("{0:00}:{1:00}", min, sec);
	time ++;
		if( time > maximumTimeInSecond){  time = 0;	}
		
	}
}
