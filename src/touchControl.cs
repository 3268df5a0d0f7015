/*
 * Turns this object from one-finger swipes in the middle band of the screen. Every frame it clears
 * the local z rotation. Then, once the first touch has moved far enough from where it began, it
 * pitches or yaws by one degree in the swipe's direction. Before turning, it disables the camera's
 * RCCCarCamera and parents the camera under the Anchor child of the first RCCCarControllerV2
 * found, so the view stops following the car and moves with that Anchor instead. Pitch is limited
 * to local x from 0 to 20 or 335 to 360; yaw has no limit.
 */
using UnityEngine;

public class touchControl : MonoBehaviour
{
    /// <summary>
    /// Thresholds in screen pixels, measured on each axis from where the touch began.
    /// </summary>
    public float minSwipeDistY;
    public float minSwipeDistX;
    Vector2 startPos;
    public GameObject mainCamera;

    public bool touchUI = true;


    void Update()
    {
        // Rotating about local axes makes alternate pitch and yaw steps build up a z tilt;
        // clearing it each frame keeps the horizon level.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            // Every touch keeps its own start point, so one dragged into the band is measured from
            // where it began.
            if (touch.phase == TouchPhase.Began)
            {
                startPos = touch.position;
            }
            // Only the first touch counts, and only between 32% and 68% of screen width; on a
            // 1080-pixel-wide screen that is x from 345.6 to 734.4.
            if (touch.position.x > Screen.width * 0.32f)
            {
                if (touch.position.x < Screen.width * 0.68f)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Moved:
                            {
                                // Only the y difference counts, so this is just its absolute
                                // value. For example, a start at y 400 and a current y of 460 give
                                // 60, which turns only if minSwipeDistY is below 60.
                                var swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;

                                if (swipeDistVertical > minSwipeDistY)
                                {
                                    foreach (Transform child in FindObjectOfType<RCCCarControllerV2>().gameObject.transform)
                                    {
                                        if (child.name == "Anchor")
                                        {
                                            mainCamera.gameObject.GetComponent<RCCCarCamera>().enabled = false;
                                            mainCamera.gameObject.transform.parent = child.transform;
                                        }
                                    }
                                    // Mathf.Sign gives exactly +1 or -1, so each Moved frame turns
                                    // one degree however fast the finger moves.
                                    float swipeValue = Mathf.Sign(touch.position.y - startPos.y);

                                    if (swipeValue > 0) //UP
                                    {
                                        // Rotating by -1 lowers x, which wraps from 0 to 359. Any
                                        // value landing between 20 and 335 is set back to 335. So
                                        // upward pitch stops at 335, which is -25 degrees; for
                                        // example, 335 becomes 334 and is then reset to 335.
                                        transform.Rotate(-swipeValue, 0, 0);
                                        if (transform.localEulerAngles.x < 335)
                                        {
                                            if (transform.localEulerAngles.x > 20)
                                            {
                                                transform.localEulerAngles = new Vector3(335, transform.localEulerAngles.y, 0);
                                            }
                                        }
                                    }
                                    else if (swipeValue < 0) //DOWN
                                    {
                                        transform.Rotate(-swipeValue, 0, 0);
                                        // After a downward step, any value between 20 and 335 is
                                        // pulled back to 20.
                                        if (transform.localEulerAngles.x > 20)
                                        {
                                            if (transform.localEulerAngles.x < 335)
                                            {
                                                transform.localEulerAngles = new Vector3(20, transform.localEulerAngles.y, 0);
                                            }
                                        }

                                    }
                                }

                                // Horizontal distance works like the vertical one, using only x.
                                // Yaw is never clamped, so repeated swipes can turn all the way
                                // round.
                                var swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
                                if (swipeDistHorizontal > minSwipeDistX)
                                {
                                    foreach (Transform child in FindObjectOfType<RCCCarControllerV2>().gameObject.transform)
                                    {
                                        if (child.name == "Anchor")
                                        {
                                            mainCamera.gameObject.GetComponent<RCCCarCamera>().enabled = false;
                                            mainCamera.gameObject.transform.parent = child.transform;
                                        }
                                    }
                                    float swipeValue = Mathf.Sign(touch.position.x - startPos.x);

                                    if (swipeValue > 0) //RIGHT
                                    {
                                        transform.Rotate(0, swipeValue, 0);
                                    }
                                    else if (swipeValue < 0) //LEFT
                                    {
                                        transform.Rotate(0, swipeValue, 0);
                                    }
                                }

                                // Only the Moved phase turns anything; the other phases just fall
                                // through.
                                break;
                            }
                    }
                }
            }
        }
    }
}
