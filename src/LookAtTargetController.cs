using UnityEngine;

/// <summary>
/// Turns a guide arrow to face its Target every frame. MainGameLogic and SwitchCar set the Target
/// to the current checkpoint; while it is unset the arrow keeps its angles.
/// </summary>
public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;

    void Update()
    {
        if (Target != null)
        {
            transform.LookAt(Target);
        }
    }
}
