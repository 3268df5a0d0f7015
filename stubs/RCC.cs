// Stand-in for the vehicle kit's three classes, written for this project: only the members that
// the scripts call. Nothing is driven and there is no physics.
using UnityEngine;

/// <summary>
/// A vehicle's controller. It only remembers whether the engine runs; it runs from the start.
/// </summary>
public class RCCCarControllerV2 : MonoBehaviour
{
    public bool engineRunning = true;

    /// <summary>
    /// 0 stops the engine, 1 starts it.
    /// </summary>
    public void KillOrStartEngine(int state)
    {
        engineRunning = state == 1;
    }
}

/// <summary>
/// The following camera: while enabled, it keeps its object at playerCar, raised by height and
/// set back by distance.
/// </summary>
public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float distance;
    public float height;

    void Update()
    {
        if (playerCar != null)
        {
            transform.position = playerCar.position + new Vector3(0, height, -distance);
        }
    }
}

/// <summary>
/// The trailer's coupling; the scripts only switch it on and off.
/// </summary>
public class RCCTruckTrailer : MonoBehaviour
{
}
