using UnityEngine;

/// <summary>
/// Cabin altitude needle: it follows aircraft altitude up to maintainCockpitAlt and holds there.
/// </summary>
public class CABIN_PRESS : MonoBehaviour
{
    float updatePeriod = 0.1f;

    public float UnitPerDash = 1000f;
    public string RotateAxis = "Z";

    public float maintainCockpitAlt = 9000f;    //Maintain cockpit altitude above this altitude.

    public SimAircraft simAircraft;
    public GameObject objIndicator;
    public bool isReverse;

    Transform t;
    public float convFactor = 1f;
    public float CockpitAltitude;
    public float[] dataTable;
    public float pressureDiff;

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
        CockpitAltitude = simAircraft.altitude  * convFactor;   //no need to use convert m to feet. m unit works.
        if (CockpitAltitude > maintainCockpitAlt)
        {
            CockpitAltitude = maintainCockpitAlt;
        }
        // Fraction of outside altitude the cabin is held below. Example: altitude 12000 with the
        // cap at 9000 gives 0.25; at or below the cap it is 0.
        pressureDiff = (simAircraft.altitude - CockpitAltitude) / Mathf.Max(simAircraft.altitude, maintainCockpitAlt) ;
        // The table is indexed by the capped cabin altitude, not by pressureDiff.
        angle = getDataFromTable(CockpitAltitude, dataTable);

            if (isReverse) { angle = -angle; }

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
    /// Table entries, indexed by the cabin altitude, are UnitPerDash apart
    /// and are linearly interpolated between them.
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
    /// Out-of-range indices clamp to the table ends.
    /// </summary>
    float lookUp(int index, float[] data)
    {
        if (index < 0) { index = 0; }
        if (index >= data.Length) { index = data.Length - 1; }
        return data[index];
    }

}
