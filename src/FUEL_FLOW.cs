/*
 * Splits the needle work across two loops. SlowUpdate runs ten times a second and turns the fuel
 * flow rate into a target angle through dataTable. FixedUpdate eases the shown angle toward that
 * target every physics step and adds it to the starting local angles stored in Start. The shown
 * angle starts at 0, so the needle sweeps in from its base at startup.
 */
using UnityEngine;

public class FUEL_FLOW : MonoBehaviour
{
    float updatePeriod = 0.1f;

    public float UnitPerDash = 100f;
    public string RotateAxis = "Z";

    public SimFuelConsumption simFuelConsump;
    public GameObject objIndicator;
    public bool isReverse;
    public float convFactor = 1f;
    public float fflow;
    public float[] dataTable;

    Transform t;
    Vector3 orgAngles;
    float angle;
    float targetAngle;

    void Start()
    {
        t = objIndicator.transform;
        orgAngles = t.transform.localEulerAngles;
        InvokeRepeating("SlowUpdate", 0f, updatePeriod);
    }

    void SlowUpdate()
    {
        fflow = simFuelConsump.flowRate_kg_per_hour * convFactor;
        targetAngle = getDataFromTable(fflow, dataTable);
            if (isReverse) { targetAngle = -targetAngle; }
    }

    void FixedUpdate()
    {
        // Example: deltaTime 0.02, angle 0 and target 100 give 2 after the first step and 3.96
        // after the second. LerpAngle takes the shorter way round, so a target more than 180
        // degrees away is approached from the other side.
        angle = Mathf.LerpAngle(angle, targetAngle, Time.deltaTime);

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
    /// Example: a flow of 150 with UnitPerDash 100 gives relative 1.5 and a value halfway between
    /// entries 1 and 2.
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
    /// Clamping makes the reading flat outside the table; an empty table throws.
    /// </summary>
    float lookUp(int index, float[] data)
    {
        if (index < 0) { index = 0; }
        if (index >= data.Length) { index = data.Length - 1; }
        return data[index];
    }
}
