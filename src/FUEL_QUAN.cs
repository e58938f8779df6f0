/*
 * Splits the needle work across two loops. SlowUpdate runs ten times a second, converts internal
 * fuel to a quantity and maps it through dataTable to a target angle. FixedUpdate eases the shown
 * angle toward that target every physics step. The eased angle is added to the needle's stored
 * starting angles, and the needle begins from its base because angle starts at 0.
 */
using UnityEngine;

public class FUEL_QUAN : MonoBehaviour
{
    float updatePeriod = 0.1f;

    public float UnitPerDash = 100f;
    public string RotateAxis = "Z";

    public SimFuelConsumption simFuelConsump;
    public GameObject objIndicator;
    public bool isReverse;
    public float convFactor = 2.2f;
    public float fuel_quantity;
    public float fuel_quantity_kg;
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
        // Example: fuel 1000, density 0.8 and scale 1 give 800 kg; a factor of 2.2 then gives
        // 1760. With UnitPerDash 100 that reads between entries 17 and 18.
        fuel_quantity_kg = simFuelConsump.currentIntFuel * simFuelConsump.fuelDensity * GlobalDifficulty.fuelConsumptionScale;
        fuel_quantity = fuel_quantity_kg * convFactor;
        targetAngle = getDataFromTable(fuel_quantity, dataTable);
            if (isReverse) { targetAngle = -targetAngle; }
    }

    void FixedUpdate()
    {
        // Each step closes the fraction Time.deltaTime of the gap, taking the shorter way round.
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
    /// Indexes are clamped, so quantities past the last entry read that entry; an empty table
    /// throws.
    /// </summary>
    float lookUp(int index, float[] data)
    {
        if (index < 0) { index = 0; }
        if (index >= data.Length) { index = data.Length - 1; }
        return data[index];
    }
}
