/*
 * Scrolls an airspeed tape by setting the main texture offset from the converted forward airspeed,
 * twenty times a second.
 */
using UnityEngine;

public class ASI_TAPE_UV : MonoBehaviour {
public SimAircraft aircraft;
public Renderer objTape;

float updatePeriod = 0.05f;
public float convertionFactor = 1.9438444f;
public bool isScrollY = true;
public float scrollFactor_per_dash = -0.04f;
public float unit_per_dash = 100f;
public float minimumSpd = 0f; // Min. Spd. = 0.
public float maxSpd = 1400; // max speed for tape roll. fixed

// scrolling target
public float uv_X;
public float uv_Y;
float air_speed;
float uv_offset;

	void Start () {
		InvokeRepeating("SlowUpdate", 0f, updatePeriod);
	}
	
	void SlowUpdate () {
		air_speed = aircraft.fwdAirspeed * convertionFactor;
		air_speed = Mathf.Min(air_speed, maxSpd);// cap air speed to max
		// Example: 250 with minimumSpd 0, factor -0.04 and 100 per dash gives an offset of -0.1;
		// speeds below minimumSpd give 0.
		if( air_speed >= minimumSpd ){
			uv_offset = ( air_speed - minimumSpd ) * scrollFactor_per_dash / unit_per_dash;
		}else{
			uv_offset = 0f;
		}
		// Only one field is written; the other keeps its inspector value and is sent along with
		// it.
		if(isScrollY){ uv_Y = uv_offset; }else{ uv_X = uv_offset;	}		
		objTape.material.SetTextureOffset ("_MainTex", new Vector2(uv_X,uv_Y) );
	}
}
