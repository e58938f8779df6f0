/*
 * Every frame, sets each diamond's local height to rangeFactor divided by the range display's
 * distance, so nearer targets push the diamonds higher.
 */
using UnityEngine;

public class GunsightRangeProjector : MonoBehaviour
{
    public SimRangeDisplay rangeDisplay;
	public Transform[] diamonds;
	public float targetDistance;
	public float rangeFactor=1f;

	void Update ()
	{
		if(GlobalInput.easyFlightModel) return;
		
		targetDistance = rangeDisplay.distance;
		
        foreach (Transform diamond in diamonds)
        {
            // Diamonds move only while radarRange is positive; a distance of 0 gives an infinite
            // height.
            if (rangeDisplay.radarRange > 0)
            {
                diamond.localPosition = new Vector3(0f, 1f / targetDistance * rangeFactor, 0f);
            }
        }
		
	}
}
