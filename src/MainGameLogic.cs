/*
 * Sets up a driving scene from saved PlayerPrefs choices, then keeps a guidance arrow on the truck
 * aimed at the next checkpoint. Start reads the chosen level and mode and activates the matching
 * Level_N child of the Levels object. It places car1, car2 and truck at that level's spawn points
 * and, per level, picks the driven vehicle, the follow-camera framing and which Arrow is shown.
 * Update relies on the levelNumber and currentLevelGameObject that Start set: each frame it
 * re-targets the truck's Arrow to the first child of a checkpoint container and, in levels 8–11,
 * shows the switch button once a sphere reports a hit. Two coroutines started from Start change
 * physics later: one freezes the truck and its trailer after 3 seconds, the other strips
 * controllers and rigidbodies from both cars after 1 second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the per-level setup and the per-frame arrow targeting for one scene. Every lookup of
/// children, spawn points and arrows is by exact GameObject name, so renaming anything in the scene
/// hierarchy silently breaks the matching branch.
/// </summary>
public class MainGameLogic : MonoBehaviour
{
    /// <summary>
    /// Chosen level, read from PlayerPrefs in Start and forced to 8 in truck-only mode. Start and
    /// Update only act on 1 to 15; any other value matches no branch, so no vehicle is configured
    /// and no arrow is aimed.
    /// </summary>
    private int levelNumber;

    /// <summary>
    /// The three vehicles are scene references. Start positions all three on every normal load,
    /// even the ones a level never activates.
    /// </summary>
    public GameObject car1;
    public GameObject car2;
    public GameObject truck;
    
    /// <summary>
    /// The truck arrow's target in levels 1–3, 8, 9 and 11, which Update sets every frame from the
    /// level's checkpoints. In the other levels but 10 it holds the car checkpoint, which no arrow
    /// here reads.
    /// </summary>
    private Transform trigger;
    /// <summary>
    /// Truck arrow target in levels 4–7, 10 and 12–15, refreshed every frame from the level's
    /// TruckCheckpoints. When that container is empty it falls back to car1.
    /// </summary>
    private Transform truckTrigger;

    public GameObject levelsContainer;
    /// <summary>
    /// Set only by Start to the active Level_N child. Update dereferences it every frame, so a
    /// missing level object makes both methods fail.
    /// </summary>
    [HideInInspector] public GameObject currentLevelGameObject;
  
    /// <summary>
    /// One-shot guard for ActivateSwitchButton. Nothing in this class resets it, so the button is
    /// shown at most once per scene load through Update.
    /// </summary>
    private bool buttonActivated;
   
    /// <summary>
    /// Its GameObject is hidden in truck-only mode and shown by ActivateSwitchButton.
    /// </summary>
    public Image switchCar;

    /// <summary>
    /// Distance and height are written to the RCCCarCamera on this object. The followed car is set
    /// on whatever RCCCarCamera FindObjectOfType returns, so the two settings land on the same
    /// camera only when the scene has one active RCCCarCamera.
    /// </summary>
    public GameObject mainCamera;
    
    /// <summary>
    /// Runs once before the first Update. The order matters: the level object must be found before
    /// spawn points are read, and vehicles must be placed before the per-level branch reparents or
    /// freezes them.
    /// </summary>
    void Start()
    {
        // The controls choice is only logged here; nothing else in this class reads it.
        Debug.Log(PlayerPrefs.GetInt("controlsSelected"));
        // GetInt returns 0 for a missing key, so with no saved level the loop below finds a level
        // only if a child named Level_0 exists.
        levelNumber = PlayerPrefs.GetInt("levelSelected");
        
        // Mode 2 always plays level 8. For example, a saved level 4 with mode 2 still activates
        // Level_8.
        if (PlayerPrefs.GetInt("modeSelected") == 2)
        {
            levelNumber = 8;
        }
        
        // GameObject.Find only returns active objects, so the Levels root must be active when the
        // scene starts.
        GameObject levels = GameObject.Find("Levels");
     
        // Each child whose name matches is activated and stored. With duplicate names every match
        // is switched on, but the last one in hierarchy order becomes currentLevelGameObject.
        foreach (Transform child in levels.transform)
        {
            if (child.gameObject.name == "Level_" + levelNumber)
            {
                currentLevelGameObject = child.gameObject;
                currentLevelGameObject.SetActive(true);
            }
        }


        // Truck-only mode drives the truck alone. The level object is hidden, the switch button is
        // removed, and the camera follows the truck.
        if (PlayerPrefs.GetInt("modeSelected") == 2)
        {
            truck.GetComponent<RCCCarControllerV2>().enabled = true;
            // The level is deactivated before its children are scanned. Iterating a Transform
            // still visits children of an inactive object, so TruckSpawnPoint is still found.
            currentLevelGameObject.gameObject.SetActive(false);
            switchCar.gameObject.SetActive(false);
            FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = truck.transform;
            
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "TruckSpawnPoint")
                {
                    // The spawn point's world position is written to the vehicle's local position,
                    // and its local Euler angles to the vehicle's local angles. The two agree only
                    // while the vehicle sits at the scene root or under a parent with an identity
                    // transform. This applies to every spawn assignment below.
                    truck.transform.localPosition = new Vector3(child.position.x, child.position.y, child.position.z);
                    truck.transform.localEulerAngles = new Vector3(child.transform.localEulerAngles.x, child.transform.localEulerAngles.y, child.transform.localEulerAngles.z);
                }
            }
        }
        else
        {
            // All three spawn points are applied whether or not the level uses that vehicle. A
            // vehicle whose spawn point is missing keeps its scene placement.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "Car1SpawnPoint")
                {
                    car1.transform.localPosition = new Vector3(child.position.x, child.position.y, child.position.z);
                    car1.transform.localEulerAngles = new Vector3(child.transform.localEulerAngles.x,child.transform.localEulerAngles.y, child.transform.localEulerAngles.z);
                }
			
                if (child.name == "Car2SpawnPoint")
                {
                    car2.transform.localPosition = new Vector3(child.position.x, child.position.y, child.position.z);
                    car2.transform.localEulerAngles = new Vector3(child.transform.localEulerAngles.x, child.transform.localEulerAngles.y, child.transform.localEulerAngles.z);
                }

                if (child.name == "TruckSpawnPoint")
                {
                    truck.transform.localPosition = new Vector3(child.position.x, child.position.y, child.position.z);
                    truck.transform.localEulerAngles = new Vector3(child.transform.localEulerAngles.x, child.transform.localEulerAngles.y, child.transform.localEulerAngles.z);
                }
            }

            // Each branch activates the vehicles the level needs and enables the
            // RCCCarControllerV2 of the one the player drives. It then sets the follow distance
            // and height, shows that vehicle's Arrow and points the camera at it. Car levels use
            // 7.49 and 3.31; truck levels (3 and 8–11) use 20.02 and 9.
            if (levelNumber == 1)
            {
                car1.gameObject.SetActive(true);
                car1.GetComponent<RCCCarControllerV2>().enabled = true;

                // GetComponentInChildren must find a SphereTrigger under car1 here. If the
                // component is inactive or disabled, the distance is left as the camera already
                // had it, and only the height changes.
                if (car1.GetComponentInChildren<SphereTrigger>().isActiveAndEnabled)
                {
                    mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                }
                
                
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;

                // Car1's own Arrow is pointed once, here, at the truck trailer's Trigger1. Target
                // receives the Transform value, not the field, so Update later overwriting trigger
                // does not move this arrow.
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);

                        // This searches three levels deep by name: truck, then Trailer (1), then
                        // Trigger1. If any link is missing, car1's Arrow is shown with whatever
                        // Target it already had.
                        foreach (Transform child2 in truck.transform)
                        {
                            if (child2.name == "Trailer (1)")
                            {
                                foreach (Transform child3 in child2)
                                {
                                    if (child3.name == "Trigger1")
                                    {
                                        trigger = child3.transform;
                                        child.GetComponent<LookAtTargetController>().Target = trigger.transform;
                                    }
                                }
                            }
                        }
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car1.transform;
                // Freezes the parked truck and its trailer 3 seconds later. Every level in which
                // the player drives a car starts this; levels 3 and 8–11 leave the truck dynamic.
                StartCoroutine(IsKinematic());
            }
            else if (levelNumber == 2)
            {
                car1.gameObject.SetActive(true);
                car2.gameObject.SetActive(true); 
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;
                
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                StartCoroutine(IsKinematic());
            }
            
            else if (levelNumber == 3)
            {
                car1.gameObject.SetActive(true);          
                car2.gameObject.SetActive(true); 
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 20.02f;
                mainCamera.GetComponent<RCCCarCamera>().height = 9f;
                
                // The coroutine waits 1 second, so the reparenting below happens first, while the
                // cars still have their Rigidbody and controller. After it runs, car1 and car2
                // lack both components for the rest of the scene.
                StartCoroutine(DestroyComponents());
                
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Trailer (1)")
                    {
                        // Assigning Transform.parent keeps each car's world position. The cars
                        // stay where their spawn points put them and then move with the trailer.
                        car1.transform.parent = child.transform;
                        car2.transform.parent = child.transform;
                        
                        foreach (Transform childOfTrailer in child.transform)
                        {
                            if (childOfTrailer.name == "Ramp")
                            {
                                // Hides the trailer's Ramp child while the cars are carried.
                                childOfTrailer.gameObject.SetActive(false);
                            }
                        }
                    }
                }

                truck.GetComponent<RCCCarControllerV2>().enabled = true;
                
                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                // GameObject.Find returns an active object with this name anywhere in the scene.
                // The trailer that gets enabled is the truck's only if no other active object
                // shares the name. Levels 8–11 use the same lookup.
                GameObject.Find("Trailer (1)").GetComponent<RCCTruckTrailer>().enabled = true;
                
                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = truck.transform;
            }
            
            else if (levelNumber == 4)
            {
                car1.gameObject.SetActive(true);
                car1.GetComponent<RCCCarControllerV2>().enabled = true;    
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;
                
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car1.transform;
                StartCoroutine(IsKinematic());
            }
            
            else if (levelNumber == 5)
            {
                car1.gameObject.SetActive(true);
                car2.gameObject.SetActive(true); 
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;
                
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                StartCoroutine(IsKinematic());
            }
            
            else if (levelNumber == 6)
            {
                car1.gameObject.SetActive(true);
                car1.GetComponent<RCCCarControllerV2>().enabled = true;    
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;
                
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car1.transform;
                StartCoroutine(IsKinematic());
            }
            
            else if (levelNumber == 7)
            {
                car1.gameObject.SetActive(true);
                car2.gameObject.SetActive(true);
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;

                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                StartCoroutine(IsKinematic());
            }
            
            else if (levelNumber == 8)
            {
                car1.gameObject.SetActive(true);
                truck.GetComponent<RCCCarControllerV2>().enabled = true;
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 20.02f;
                mainCamera.GetComponent<RCCCarCamera>().height = 9f;

                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                
                GameObject.Find("Trailer (1)").GetComponent<RCCTruckTrailer>().enabled = true;
                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = truck.transform;
            }
            
            else if (levelNumber == 9)
            {
                car1.gameObject.SetActive(true);
                car2.gameObject.SetActive(true);
                truck.GetComponent<RCCCarControllerV2>().enabled = true;
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 20.02f;
                mainCamera.GetComponent<RCCCarCamera>().height = 9f;

                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                
                GameObject.Find("Trailer (1)").GetComponent<RCCTruckTrailer>().enabled = true;
                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = truck.transform;
            }
            
            else if (levelNumber == 10)
            {
                car1.gameObject.SetActive(true);
                truck.GetComponent<RCCCarControllerV2>().enabled = true;
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 20.02f;
                mainCamera.GetComponent<RCCCarCamera>().height = 9f;

                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                
                GameObject.Find("Trailer (1)").GetComponent<RCCTruckTrailer>().enabled = true;
                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = truck.transform;
            }
            
            else if (levelNumber == 11)
            {
                car1.gameObject.SetActive(true);
                car2.gameObject.SetActive(true);
                truck.GetComponent<RCCCarControllerV2>().enabled = true;
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 20.02f;
                mainCamera.GetComponent<RCCCarCamera>().height = 9f;

                foreach (Transform child in truck.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }
                
                GameObject.Find("Trailer (1)").GetComponent<RCCTruckTrailer>().enabled = true;
                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = truck.transform;
            }
            
            else if (levelNumber == 12)
            {
                car1.gameObject.SetActive(true);
                car1.GetComponent<RCCCarControllerV2>().enabled = true;
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;

                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car1.transform;
                StartCoroutine(IsKinematic());
            }
			
            else if (levelNumber == 13)
            {
                car1.gameObject.SetActive(true);
                car2.gameObject.SetActive(true);
                car2.GetComponent<RCCCarControllerV2>().enabled = true;
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;
                
                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                StartCoroutine(IsKinematic());
            }
			
            else if (levelNumber == 14)
            {
                car1.gameObject.SetActive(true);
                car2.gameObject.SetActive(true);
                car1.GetComponent<RCCCarControllerV2>().enabled = true;    
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;
                
                foreach (Transform child in car1.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car1.transform;
                StartCoroutine(IsKinematic());
            }
            
            else if (levelNumber == 15)
            {
                car1.gameObject.SetActive(true);
                car2.gameObject.SetActive(true);
                
                car2.GetComponent<RCCCarControllerV2>().enabled = true;  
                
                mainCamera.GetComponent<RCCCarCamera>().distance = 7.49f;
                mainCamera.GetComponent<RCCCarCamera>().height = 3.31f;

                foreach (Transform child in car2.transform)
                {
                    if (child.name == "Arrow")
                    {
                        child.gameObject.SetActive(true);
                    }
                }

                FindObjectOfType<RCCCarCamera>().gameObject.GetComponent<RCCCarCamera>().playerCar = car2.transform;
                StartCoroutine(IsKinematic());
            }
        }

        // This runs after the branch chain, which truck-only mode skipped. It forces the truck's
        // Arrow and trailer off whatever their state in the scene.
        if (PlayerPrefs.GetInt("modeSelected") == 2)
        {
            foreach (Transform child in truck.transform)
            {
                if (child.name == "Arrow")
                {
                    child.gameObject.SetActive(false);
                }

                if (child.name == "Trailer (1)")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame and rescans children by name, so the arrow follows the checkpoint list as
    /// it changes. Only the first child of a container is targeted, so the arrow moves on only when
    /// that child is removed from or moved out of the container. No level branch gives the truck's
    /// Arrow a target if the level has no container of the expected name. It keeps the field's
    /// previous value, which is null at first. In level 1 it is Trigger1 from Start.
    /// </summary>
    void Update()
    {
        // Level 1 guides the truck arrow by the car checkpoints.
        if (levelNumber == 1)
        {
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    // Empty container: the arrow falls back to car1. For example, once the last
                    // CarCheckpoints child is gone, the truck's Arrow points at car1.
                    if (child.childCount != 0)
                    {
                        // Activating the first child every frame is harmless after the first time.
                        // It makes each next checkpoint appear as soon as it becomes child 0.
                        child.GetChild(0).gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
                }
            }
			
            foreach (Transform child2 in truck.transform)
            {
                if (child2.name == "Arrow")
                {
                    child2.GetComponent<LookAtTargetController>().Target = trigger;
                }
            }
        }
        else if (levelNumber == 2)
        {
            // Unlike level 1, the first checkpoint is not activated here. It shows only if it is
            // already active in the scene.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
					
                }
            }
			
            foreach (Transform child2 in truck.transform)
            {
                if (child2.name == "Arrow")
                {
                    child2.GetComponent<LookAtTargetController>().Target = trigger;
                }
            }
        }
        else if (levelNumber == 3)
        {
            // Level 3 follows TruckCheckpoints. The car1 fallback puts the arrow on the car riding
            // the trailer.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "TruckCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.GetChild(0).gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
					
                }
            }
			
            foreach (Transform child2 in truck.transform)
            {
                if (child2.name == "Arrow")
                {
                    child2.GetComponent<LookAtTargetController>().Target = trigger;
                }
            }
        }
        else if (levelNumber == 4)
        {
            // Levels 4–7 and 12–15 run two scans over the same children. The first computes
            // trigger from CarCheckpoints; only the second, over TruckCheckpoints, feeds the
            // truck's Arrow.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        // This activates the container, not its first child. Children keep their
                        // own active flags, so the first checkpoint shows only if its own flag is
                        // already on.
                        child.gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
				
                }
            }
			
            // Here, unlike the car scan, the first truck checkpoint itself is switched on.
            foreach (Transform child2 in currentLevelGameObject.transform)
            {
                if (child2.name == "TruckCheckpoints")
                {
                    if (child2.childCount != 0)
                    {
                        child2.GetChild(0).gameObject.SetActive(true);
                        truckTrigger = child2.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }

            // Uses truckTrigger, so the truck's Arrow shows the truck route while the player
            // drives a car.
            foreach (Transform child3 in truck.transform)
            {
                if (child3.name == "Arrow")
                {
                    child3.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }

        else if (levelNumber == 5)
        {
            // Same two-scan targeting as level 4.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
				
                }
            }
			
            foreach (Transform child2 in currentLevelGameObject.transform)
            {
                if (child2.name == "TruckCheckpoints")
                {
                    if (child2.childCount != 0)
                    {
                        child2.GetChild(0).gameObject.SetActive(true);
                        truckTrigger = child2.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }

            foreach (Transform child3 in truck.transform)
            {
                if (child3.name == "Arrow")
                {
                    child3.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }
        
        else if (levelNumber == 6)
        {
            // Same two-scan targeting as level 4.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
				
                }
            }
			
            foreach (Transform child2 in currentLevelGameObject.transform)
            {
                if (child2.name == "TruckCheckpoints")
                {
                    if (child2.childCount != 0)
                    {
                        child2.GetChild(0).gameObject.SetActive(true);
                        truckTrigger = child2.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }

            foreach (Transform child3 in truck.transform)
            {
                if (child3.name == "Arrow")
                {
                    child3.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }
        
        else if (levelNumber == 7)
        {
            // Same two-scan targeting as level 4.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
				
                }
            }
			
            foreach (Transform child2 in currentLevelGameObject.transform)
            {
                if (child2.name == "TruckCheckpoints")
                {
                    if (child2.childCount != 0)
                    {
                        child2.GetChild(0).gameObject.SetActive(true);
                        truckTrigger = child2.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }

            foreach (Transform child3 in truck.transform)
            {
                if (child3.name == "Arrow")
                {
                    child3.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }
        
        else if (levelNumber == 8)
        {
            // In truck-only mode this branch still runs every frame. Because the level object was
            // deactivated, the checkpoint switched on here stays inactive in the hierarchy, and
            // the hidden Arrow still receives a target.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "TruckCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.GetChild(0).gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
                }
            }
			
            foreach (Transform child2 in truck.transform)
            {
                if (child2.name == "Arrow")
                {
                    child2.GetComponent<LookAtTargetController>().Target = trigger;
                }
            }
        }
        
        else if (levelNumber == 9)
        {
            // Same targeting as level 8, through trigger.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "TruckCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.GetChild(0).gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
                }
            }
			
            foreach (Transform child2 in truck.transform)
            {
                if (child2.name == "Arrow")
                {
                    child2.GetComponent<LookAtTargetController>().Target = trigger;
                }
            }
        }
        
        else if (levelNumber == 10)
        {
            // Level 10 uses truckTrigger and leaves trigger untouched. It activates both the first
            // checkpoint and its container.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "TruckCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.GetChild(0).gameObject.SetActive(true);
                        child.gameObject.SetActive(true);
                        truckTrigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }
			
            foreach (Transform child2 in truck.transform)
            {
                if (child2.name == "Arrow")
                {
                    child2.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }
        
        else if (levelNumber == 11)
        {
            // Same targeting as level 8, through trigger.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "TruckCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.GetChild(0).gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
                }
            }
			
            foreach (Transform child2 in truck.transform)
            {
                if (child2.name == "Arrow")
                {
                    child2.GetComponent<LookAtTargetController>().Target = trigger;
                }
            }
        }
        
        else if (levelNumber == 12)
        {
            // Same two-scan targeting as level 4.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
				
                }
            }
			
            foreach (Transform child2 in currentLevelGameObject.transform)
            {
                if (child2.name == "TruckCheckpoints")
                {
                    if (child2.childCount != 0)
                    {
                        child2.GetChild(0).gameObject.SetActive(true);
                        truckTrigger = child2.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }

            foreach (Transform child3 in truck.transform)
            {
                if (child3.name == "Arrow")
                {
                    child3.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }
        
        else if (levelNumber == 13)
        {
            // Same two-scan targeting as level 4.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
				
                }
            }
			
            foreach (Transform child2 in currentLevelGameObject.transform)
            {
                if (child2.name == "TruckCheckpoints")
                {
                    if (child2.childCount != 0)
                    {
                        child2.GetChild(0).gameObject.SetActive(true);
                        truckTrigger = child2.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }

            foreach (Transform child3 in truck.transform)
            {
                if (child3.name == "Arrow")
                {
                    child3.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }
        
        else if (levelNumber == 14)
        {
            // Same two-scan targeting as level 4.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
				
                }
            }
			
            foreach (Transform child2 in currentLevelGameObject.transform)
            {
                if (child2.name == "TruckCheckpoints")
                {
                    if (child2.childCount != 0)
                    {
                        child2.GetChild(0).gameObject.SetActive(true);
                        truckTrigger = child2.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }

            foreach (Transform child3 in truck.transform)
            {
                if (child3.name == "Arrow")
                {
                    child3.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }
        
        else if (levelNumber == 15)
        {
            // Same two-scan targeting as level 4.
            foreach (Transform child in currentLevelGameObject.transform)
            {
                if (child.name == "CarCheckpoints")
                {
                    if (child.childCount != 0)
                    {
                        child.gameObject.SetActive(true);
                        trigger = child.GetChild(0).transform;
                    }
                    else
                    {
                        trigger = car1.transform;
                    }
				
                }
            }
			
            foreach (Transform child2 in currentLevelGameObject.transform)
            {
                if (child2.name == "TruckCheckpoints")
                {
                    if (child2.childCount != 0)
                    {
                        child2.GetChild(0).gameObject.SetActive(true);
                        truckTrigger = child2.GetChild(0).transform;
                    }
                    else
                    {
                        truckTrigger = car1.transform;
                    }
                }
            }

            foreach (Transform child3 in truck.transform)
            {
                if (child3.name == "Arrow")
                {
                    child3.GetComponent<LookAtTargetController>().Target = truckTrigger;
                }
            }
        }

        // In levels 8–11 the switch button appears once the sphere reports it was hit.
        // GameObject.Find runs every frame, so an active object named "SphereTrigger" must exist
        // all the time, or this throws. Truck-only mode shows no car and never the button.
        if (PlayerPrefs.GetInt("modeSelected") == 2)
        {
            // Leaving here also skips the SphereTrigger lookup, so truck-only mode does not need
            // that object.
            return;
        }
        if (levelNumber == 8)
        {
            if (GameObject.Find("SphereTrigger").GetComponent<SphereTrigger>().sphereTriggered)
            {
                // Once shown, the button stays up even if sphereTriggered turns false later,
                // because buttonActivated blocks a second call and nothing here hides it.
                if (!buttonActivated)
                {
                    ActivateSwitchButton();
                }
            }
            
        }
		
        else if (levelNumber == 9)
        {
            if (GameObject.Find("SphereTrigger").GetComponent<SphereTrigger>().sphereTriggered)
            {
                if (!buttonActivated)
                {
                    ActivateSwitchButton();
                }
            }
        }
			
        else if (levelNumber == 10)
        {
            if (GameObject.Find("SphereTrigger").GetComponent<SphereTrigger>().sphereTriggered)
            {
                if (!buttonActivated)
                {
                    ActivateSwitchButton();
                }
            }
        }
			
        else if (levelNumber == 11)
        {
            if (GameObject.Find("SphereTrigger").GetComponent<SphereTrigger>().sphereTriggered)
            {
                if (!buttonActivated)
                {
                    ActivateSwitchButton();
                }
            }
        }
    }
    
    /// <summary>
    /// Waits 3 seconds, then makes the truck and its Trailer (1) child kinematic. Forces and
    /// collisions then no longer move them, so the parked truck holds its spawn pose while a car is
    /// driven. The truck and that trailer child must each have a Rigidbody when the wait ends.
    /// </summary>
    IEnumerator IsKinematic()
    {
        yield return new WaitForSeconds(3f);
        truck.GetComponent<Rigidbody>().isKinematic = true;

        foreach (Transform child in truck.transform)
        {
            if (child.name == "Trailer (1)")
            {
                // Only a direct child named Trailer (1) is frozen. A trailer deactivated by
                // truck-only mode is never reached, since that mode starts no coroutine.
                child.GetComponent<Rigidbody>().isKinematic = true;
            }
        }
    }

    /// <summary>
    /// Public entry point that shows the switch button and sets the guard Update checks. Update
    /// calls it when the sphere in levels 8–11 reports a hit.
    /// </summary>
    public void ActivateSwitchButton()
    {
        switchCar.gameObject.SetActive(true);     
        buttonActivated = true;
    }

    /// <summary>
    /// Level 3 only. One second after Start, it removes the driving controller and Rigidbody from
    /// both cars. Destroy takes effect at the end of the frame, and afterwards no code in this
    /// class can re-enable those controllers for the rest of the scene.
    /// </summary>
    IEnumerator DestroyComponents()
    {
        yield return new WaitForSeconds(1f);
        Destroy(car1.GetComponent<RCCCarControllerV2>());
        Destroy(car1.GetComponent<Rigidbody>());
        Destroy(car2.GetComponent<RCCCarControllerV2>());
        Destroy(car2.GetComponent<Rigidbody>());
    }
}
