/*
 * Drives a needle from the pressureDiff of a CABIN_PRESS component, ten times a second. The value
 * is mapped through dataTable by linear interpolation between entries UnitPerDash apart. The
 * result is added to one axis of the needle's starting local angles, which Start stores, so the
 * angle never builds up between ticks.
 */
using UnityEngine;

public class CABIN_PRESS_DIFF : MonoBehaviour
{
    float updatePeriod = 0.1f;

    public float UnitPerDash = 1000f;
    public string RotateAxis = "Z";

    public CABIN_PRESS cabinPressure;
    public GameObject objIndicator;
    public bool isReverse;

    Transform t;
    public float[] dataTable;
    Vector3 orgAngles;
    float angle;

    void Start()
    {
        t = objIndicator.transform;
        orgAngles = t.transform.localEulerAngles;
        InvokeRepeating("SlowUpdate", 0f, updatePeriod);
    }

    void SlowUpdate()
    {
        // Negative values clamp to 0.
        // The diff is a 0..1 fraction, so UnitPerDash must be sized to match it.
        angle = getDataFromTable(Mathf.Max(cabinPressure.pressureDiff, 0f), dataTable);
            if (isReverse) { angle = -angle; }

        // An axis name other than X, Y or Z leaves the needle untouched.
        switch (RotateAxis)
        {
            case "X":
                t.localEulerAngles = new Vector3(orgAngles.x + angle, orgAngles.y, orgAngles.z);
                break;
            case "Y":
                t.localEulerAngles = new Vector3(orgAngles.x, orgAngles.y + angle, orgAngles.z);
                break;
            case "Z":
                t.localEulerAngles = new Vector3(orgAngles.x, orgAngles.y, orgAngles.z + angle);
                break;
        }
    }

    /// <summary>
    /// Example: with UnitPerDash 0.1, a diff of 0.25 gives relative 2.5, so entries 2 and 3 are
    /// used and the result lies halfway between them. At a whole relative such as 2.0 the result is
    /// exactly entry 2.
    /// </summary>
    float getDataFromTable(float value, float[] data)
    {
        float relative = value / UnitPerDash;
        float index_1 = Mathf.CeilToInt(relative) - 1;
        float index_2 = Mathf.CeilToInt(relative);

        float y1 = lookUp((int)index_1, data);
        float y2 = lookUp((int)index_2, data);

        float slope = y2 - y1;
        float offset = y1 - slope * index_1;

        return slope * relative + offset;
    }

    /// <summary>
    /// Indexes below 0 or past the end are clamped, which makes the reading flat outside the table;
    /// an empty table throws.
    /// </summary>
    float lookUp(int index, float[] data)
    {
        if (index < 0) { index = 0; }
        if (index >= data.Length) { index = data.Length - 1; }
        return data[index];
    }

}
