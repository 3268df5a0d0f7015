using UnityEngine;

/// <summary>
/// A trigger sphere on a car. It records that the truck has reached the car; MainGameLogic then
/// shows the switch button, and SwitchCar resets it once the car is driven.
/// </summary>
public class SphereTrigger : MonoBehaviour
{
    public bool sphereTriggered;

    /// <summary>
    /// The truck's collider sits two levels below its model root, as SwitchCar reads the cars'.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.parent.parent.name == "Model_Trucks_Doser")
        {
            sphereTriggered = true;
        }
    }
}
