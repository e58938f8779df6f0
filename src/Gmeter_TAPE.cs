/*
 * Scrolls a G tape texture twenty times a second from the raw GLoad of a Gmeter, with its own
 * smoothing and clamping.
 */
using UnityEngine;

public class Gmeter_TAPE : MonoBehaviour
{
	public Gmeter gMeter;
	public Renderer objTape;

	float updatePeriod = 0.05f;
	public float scrollFactor_per_dash = 0.04f;
	public float unit_per_dash = 1f;
	public bool isScrollY = true;

	public float min = -4f;
	public float max = 10f;

	// scrolling target
	public float uv_X;
	public float uv_Y;

	float uv_offset;
	float gLoad;

	void Start ()
	{
		InvokeRepeating ("SlowUpdate", 0f, updatePeriod);
	}
	
	void SlowUpdate ()
	{
		// GLoad stops changing once the Gmeter is inactive, so the tape settles on the last
		// reading. Example: 3 G with 0.04 and 1 per dash gives an offset of 0.12.
		gLoad = Mathf.Lerp (gLoad, gMeter.GLoad, Time.deltaTime);
		gLoad = Mathf.Min (gLoad, max);
		gLoad = Mathf.Max (gLoad, min);
		uv_offset = gLoad * scrollFactor_per_dash / unit_per_dash;
		if (isScrollY) {
			uv_Y = uv_offset; 
		} else { 
			uv_X = uv_offset; 
		}		
		objTape.material.SetTextureOffset ("_MainTex", new Vector2 (uv_X, uv_Y));
	}
}
