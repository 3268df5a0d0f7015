/*
 * Runs a level flow in which the player drives one vehicle after another. Start reads the selected
 * level from PlayerPrefs and picks which of MainGameLogic's cars is car1 (driven first) and which
 * is car2 (driven next); on levels 8 to 11 it also hides the trailer's Ramp. Each frame, Update
 * finds the current target checkpoint and aims the Arrow on car1 and car2 at it. When a car enters
 * this object's trigger, OnTriggerEnter uses the car's model name and the level number to park
 * that car. It then does one of three things: starts a three-second wait before loading scene 3,
 * hands driving and the camera to the truck, or hands them to car2. SwitchCarPressed undoes the
 * truck handoff and gives control back to car1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SwitchCar : MonoBehaviour
{
    /// <summary>
    /// Read once in Start; every case in Start and OnTriggerEnter is chosen by this value.
    /// </summary>
    int levelNumber;
    /// <summary>
    /// The car the player drives first; its Arrow is hidden whenever any car is parked in
    /// OnTriggerEnter, and SwitchCarPressed hands control back to it.
    /// </summary>
    GameObject car1;
    /// <summary>
    /// The car that takes over after car1 is parked; it is set only on levels 2, 5, 7, 9, 11, 13,
    /// 14 and 15.
    /// </summary>
    GameObject car2;
    GameObject truck;
    /// <summary>
    /// Fetched again every frame in Update rather than cached.
    /// </summary>
    GameObject currentLevel;
    /// <summary>
    /// Rebuilt every Update; it is the one target all car arrows point at.
    /// </summary>
    Transform trigger;
    GameObject mainCamera;


    // Start is called before the first frame update
    void Start()
    {
        // The level number comes from PlayerPrefs key "levelSelected". car1 is assigned only for
        // the level numbers handled below; while it is unset, Update aims no car arrow.
        levelNumber = PlayerPrefs.GetInt("levelSelected");
        // GameObject.Find returns only active objects, so the truck must be active and named
        // exactly this when Start runs.
        truck = GameObject.Find("Model_Trucks_Doser");
        // Camera distance and height changes in OnTriggerEnter and SwitchCarPressed act on this
        // camera's RCCCarCamera.
        mainCamera = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().mainCamera;
        // Levels 2, 5, 7, 9, 11, 13 and 15 swap MainGameLogic's order: car1 gets its car2 and car2
        // gets its car1, so its car2 is driven first. Levels 1, 4, 6, 8, 10 and 12 set only car1.
        // Level 14 keeps the order. Any other number leaves both cars null.
        if(levelNumber == 1)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;

        }
        else if (levelNumber == 2)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car2;
            car2 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
        }
        else if (levelNumber == 4)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;

        }
        else if (levelNumber == 5)
        {

            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car2;
            car2 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
        }
        else if (levelNumber == 6)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;

        }
        else if (levelNumber == 7)
        {

            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car2;
            car2 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
        }
        else if (levelNumber == 8)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
            // Only direct children of the truck named "Trailer (1)" are checked, and within them
            // only direct children named "Ramp". Levels 8 to 11 repeat this same ramp hiding.
            foreach(Transform child in truck.transform)
            {
                if(child.name == "Trailer (1)")
                {

                    foreach(Transform grandChild in child)
                    {
                        if(grandChild.name == "Ramp")
                        {
                            grandChild.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else if (levelNumber == 9)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car2;
            car2 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
            foreach (Transform child in truck.transform)
            {
                if (child.name == "Trailer (1)")
                {

                    foreach (Transform grandChild in child)
                    {
                        if (grandChild.name == "Ramp")
                        {
                            grandChild.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else if (levelNumber == 10)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
            foreach (Transform child in truck.transform)
            {
                if (child.name == "Trailer (1)")
                {

                    foreach (Transform grandChild in child)
                    {
                        if (grandChild.name == "Ramp")
                        {
                            grandChild.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else if (levelNumber == 11)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car2;
            car2 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
            foreach (Transform child in truck.transform)
            {
                if (child.name == "Trailer (1)")
                {

                    foreach (Transform grandChild in child)
                    {
                        if (grandChild.name == "Ramp")
                        {
                            grandChild.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
        else if (levelNumber == 12)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;

        }
        else if (levelNumber == 13)
        {
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car2;
            car2 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
        }
        else if (levelNumber == 14)
        {
            // Unlike the other two-car levels, level 14 keeps MainGameLogic's order, so its car1
            // is driven first.
            car2 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car2;
            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
        }
        else if (levelNumber == 15)
        {

            car1 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car2;
            car2 = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().car1;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Re-reading this each frame means a change of currentLevelGameObject in MainGameLogic
        // takes effect on the next frame.
        currentLevel = GameObject.Find("ScriptManager").GetComponent<MainGameLogic>().currentLevelGameObject;
        foreach (Transform child in currentLevel.transform)
        {
            // The target comes from the direct child named CarCheckpoints. If it has children, its
            // first child is switched on and targeted; if it is empty, the scene object named
            // Trigger1 is used. With no CarCheckpoints child, trigger keeps its value from the
            // previous frame, which is null before any is found.
            if (child.name == "CarCheckpoints")
            {
                if (child.childCount != 0)
                {
                    // Only child 0 is activated and targeted; any later children are left as they
                    // are.
                    child.GetChild(0).gameObject.SetActive(true);
                    trigger = child.GetChild(0).transform;
                }
                else
                    trigger = GameObject.Find("Trigger1").transform;

            }
        }

        // Level 3 sets no car1: both cars ride on the trailer.
        if (car1 == null)
            return;
        // Both cars' arrows get the same target; only direct children named Arrow with a
        // LookAtTargetController are changed.
        foreach (Transform child in car1.transform)
        {

            if (child.name == "Arrow")
            {

                child.GetComponent<LookAtTargetController>().Target = trigger;

            }
        }


        // This is the last step, so returning early when car2 is unset skips nothing else.
        if (car2 == null)
            return;
        foreach (Transform child in car2.transform)
        {

            if (child.name == "Arrow")
            {

                child.GetComponent<LookAtTargetController>().Target = trigger;

            }
        }


    }
    /// <summary>
    /// The case is chosen by two things: the name of the collider's grandparent, which is the car
    /// model root, and levelNumber. Any pair not listed does nothing. The collider must sit at
    /// least two levels below a root, because both parent steps are read without checks.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        // On the levels listed under this name, the player is driving the Model_Cars_Lingo car
        // when it reaches the trigger.
        if (other.gameObject.transform.parent.transform.parent.name == "Model_Cars_Lingo") 
        {
            if (levelNumber == 1)
            {
                // Every parking step begins the same way. The engine is stopped with
                // KillOrStartEngine(0), and the controller and Rigidbody found upward from the
                // collider are destroyed, so the car can no longer be driven or pushed by physics.
                // Then car1's Arrow is hidden.
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Ends the level: WinGame waits three seconds, then loads scene index 3.
                StartCoroutine(WinGame());
            }
            else if (levelNumber == 4)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Truck handoff: enabling the controller and making the Rigidbody non-kinematic
                // lets the truck drive under physics. The camera pulls back to distance 20.02 and
                // height 9 to frame the longer vehicle, and the truck's Arrow is shown before its
                // engine starts.
                truck.GetComponent<RCCCarControllerV2>().enabled = true;
                truck.GetComponent<Rigidbody>().isKinematic = false;
                mainCamera.GetComponent<RCCCarCamera>().distance = 20.02f;
                mainCamera.GetComponent<RCCCarCamera>().height = 9f;
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                truck.GetComponent<RCCCarControllerV2>().KillOrStartEngine(1);
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Trailer (1)")
                    {
                        
                        // The trailer is made dynamic so it follows the truck. The parked car's
                        // root, the grandparent whose name was tested above, is parented under the
                        // trailer so it rides along once its own Rigidbody is gone. The ramp is
                        // then hidden.
                        child.GetComponent<Rigidbody>().isKinematic = false;
                        child.GetComponent<RCCTruckTrailer>().enabled = true;
                        other.transform.parent.transform.parent.parent = child.transform;
                        foreach (Transform grandChild in child)
                        {
                            if (grandChild.name == "Ramp")
                            {
                                grandChild.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                // Points the first RCCCarCamera found in the scene at the truck so the player now
                // follows it.
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = truck.transform;
            }
            else if (levelNumber == 6)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                StartCoroutine(WinGame());
            }
            else if (levelNumber == 8)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                StartCoroutine(WinGame());
            }
            else if (levelNumber == 10)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Level 10 repeats level 4's truck handoff; here the trailer script is enabled
                // before its Rigidbody becomes dynamic.
                truck.GetComponent<RCCCarControllerV2>().enabled = true;
                truck.GetComponent<Rigidbody>().isKinematic = false;
                mainCamera.GetComponent<RCCCarCamera>().distance = 20.02f;
                mainCamera.GetComponent<RCCCarCamera>().height = 9f;
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                truck.GetComponent<RCCCarControllerV2>().KillOrStartEngine(1);
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Trailer (1)")
                    {
                        child.GetComponent<RCCTruckTrailer>().enabled = true;
                        child.GetComponent<Rigidbody>().isKinematic = false;
                        other.transform.parent.transform.parent.parent = child.transform;
                        foreach (Transform grandChild in child)
                        {
                            if (grandChild.name == "Ramp")
                            {
                                grandChild.gameObject.SetActive(false);
                            }
                        }

                    }
                }
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = truck.transform;
            }
            else if (levelNumber == 12)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                StartCoroutine(WinGame());
            }
            else if (levelNumber == 14)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Level 14 hands control to car2 rather than the truck. Its controller is enabled
                // and the camera follows it, with no KillOrStartEngine(1) call. The parked car is
                // parented under the trailer, but the trailer's physics and ramp are left
                // untouched.
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                foreach(Transform child in truck.transform)
                {
                    if (child.name == "Trailer (1)")
                    {
                        other.transform.parent.transform.parent.parent = child.transform;
                    }
                }
            }
}
        else if(other.gameObject.transform.parent.transform.parent.name == "Model_Cars_Passied")
        {
            // On the levels listed here, the player is driving the Model_Cars_Passied car when it
            // reaches the trigger. Levels 2, 7 and 13 only hand control to car2, while 5, 9, 11
            // and 15 also park the car on the trailer.
            if (levelNumber == 1)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                StartCoroutine(WinGame());
            }
            else if(levelNumber == 2)
            {
            Debug.Log("change car");
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                // Handoff to car2: its controller is enabled, the camera's playerCar is set to it
                // and its Arrow is shown. The camera distance and height are not changed here.
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }
            else if (levelNumber == 5)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                car2.GetComponent<RCCCarControllerV2>().enabled = true;

                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Trailer (1)")
                    {
                        // The parked car's root moves under the trailer, so it is carried along
                        // when the trailer moves.
                        other.transform.parent.transform.parent.parent = child.transform;
                    }
                }
            }
            else if (levelNumber == 7)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }
            else if (levelNumber == 9)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Trailer (1)")
                    {
                        other.transform.parent.transform.parent.parent = child.transform;
                    }
                }
            }
            else if (levelNumber == 11)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Trailer (1)")
                    {
                        other.transform.parent.transform.parent.parent = child.transform;
                    }
                }
            }
            else if (levelNumber == 13)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
            }
            else if (levelNumber == 15)
            {
                other.GetComponentInParent<RCCCarControllerV2>().KillOrStartEngine(0);
                Destroy(other.GetComponentInParent<RCCCarControllerV2>());
                Destroy(other.GetComponentInParent<Rigidbody>());
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Trailer (1)")
                    {
                        other.transform.parent.transform.parent.parent = child.transform;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reverses the truck handoff, so it needs truck and car1 set. The truck's engine stops, its
    /// controller is disabled, its Arrow is hidden and its Rigidbody turns kinematic so it stays
    /// put. The ramp is shown again. Car1 then gets its controller back, with the camera closer at
    /// distance 7.49 and height 3.31, its engine started and its Arrow shown.
    /// </summary>
    public void SwitchCarPressed()
    {
        truck.GetComponent<RCCCarControllerV2>().KillOrStartEngine(0);
        truck.GetComponent<RCCCarControllerV2>().enabled = false;
        foreach (Transform child in truck.transform)
        {
            if (child.name == "Arrow")
            {
                child.gameObject.SetActive(false);
            }
        }
        truck.GetComponent<Rigidbody>().isKinematic = true;
        foreach (Transform child in truck.transform)
        {
            if (child.name == "Trailer (1)")
            {

                foreach (Transform grandChild in child)
                {
                    if (grandChild.name == "Ramp")
                    {
                        grandChild.gameObject.SetActive(true);
                    }
                }
            }
        }
        car1.GetComponent<RCCCarControllerV2>().enabled = true;
        mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
        mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;
        car1.GetComponent<RCCCarControllerV2>().KillOrStartEngine(1);
        foreach (Transform child in car1.transform)
        {
            if (child.name == "Arrow")
            {
                child.gameObject.SetActive(true);
            }
        }
        GameObject.FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car1.transform;
        // Clears the SphereTrigger flag on car1's first such child so it reads as not triggered
        // after the switch.
        car1.GetComponentInChildren<SphereTrigger>().sphereTriggered = false;

        // Destroys every direct child of RCCCanvas named SwitchToCar, so that button is gone after
        // it has been pressed.
        foreach (Transform child in GameObject.Find("RCCCanvas").transform)
        {
            if (child.name == "SwitchToCar")
            {
                Destroy(child.gameObject);
            }
        }
    }
    /// <summary>
    /// The wait uses scaled game time, so it lasts longer if Time.timeScale is lowered.
    /// LoadLevel(3) loads the scene at build index 3.
    /// </summary>
    IEnumerator WinGame()
    {
        yield return new WaitForSeconds(3f);
        Application.LoadLevel(3);

    }
}
