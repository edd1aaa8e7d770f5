/*
 * Sets up a level scene in Awake from saved preferences. Vehicles picks which vehicle is activated
 * and followed by the camera. Level picks which level object is switched on, the timer's starting
 * minutes and seconds, and the spawn transform the vehicle is moved to. The saved Controls string
 * then chooses arrow, steering-wheel or tilt input on the car controller, and mobile control is
 * turned on.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public GameObject[] Levels;
    /// <summary>
    /// Pos and timer are indexed by the saved Level minus one, so level 15 needs at least 15
    /// entries in each.
    /// </summary>
    public Transform[] Pos;
    public GameObject[] Vehicles;
    public GameObject Cameramain;
    /// <summary>
    /// In each entry x is minutes and y is seconds, so (2, 30) starts the countdown at 2 minutes 30
    /// seconds.
    /// </summary>
    public Vector2[] timer;
    // Use this for initialization
    void Awake()
    {
        // This line uses GetInt with a default of 0, while the chain below uses GetInt without
        // one, which also returns 0 for a missing key, so both agree when nothing has been saved.
        Cameramain.GetComponent<RCCCarCamera>().playerCar = Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform;
        // Only saved values 0 to 3 activate a vehicle, and for those the chain acts as
        // Vehicles[index].SetActive(true).
        if (PlayerPrefs.GetInt("Vehicles") == 0)
        {
            Vehicles[0].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Vehicles") == 1)
        {
            Vehicles[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Vehicles") == 2)
        {
            Vehicles[2].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Vehicles") == 3)
        {
            Vehicles[3].SetActive(true);
        }

        // For level 1
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            // Only the level object for the saved level is switched on here.
            Levels[0].gameObject.SetActive(true);
            // FindObjectOfType runs once per field and returns the first active Timer, and with no
            // Timer in the scene the .minutes access throws a NullReferenceException.
            FindObjectOfType<Timer>().minutes = timer[0].x;
            FindObjectOfType<Timer>().seconds = timer[0].y;
            
            // The vehicle activated above is moved onto the level's spawn transform, taking both
            // its position and its rotation.
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[0].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[0].transform.rotation;
        }
        // For level 2

        else if (PlayerPrefs.GetInt("Level") == 2)
        {
            // Level 2 repeats the level 1 steps with index 1: the level object, the countdown from
            // timer[1] and the spawn at Pos[1].
            Levels[1].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[1].x;
            FindObjectOfType<Timer>().seconds = timer[1].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[1].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[1].transform.rotation;
        }

        // For level 3
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
            Levels[2].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[2].x;
            FindObjectOfType<Timer>().seconds = timer[2].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[2].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[2].transform.rotation;
        }

        // For level 4
        else if (PlayerPrefs.GetInt("Level") == 4)
        {
            Levels[3].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[3].x;
            FindObjectOfType<Timer>().seconds = timer[3].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[3].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[3].transform.rotation;
        }

        // For level 5
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
            Levels[4].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[4].x;
            FindObjectOfType<Timer>().seconds = timer[4].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[4].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[4].transform.rotation;
        }
        // For level 6
        else if (PlayerPrefs.GetInt("Level") == 6)
        {
            Levels[5].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[5].x;
            FindObjectOfType<Timer>().seconds = timer[5].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[5].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[5].transform.rotation;
        }
        // For level 7
        else if (PlayerPrefs.GetInt("Level") == 7)
        {
            Levels[6].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[6].x;
            FindObjectOfType<Timer>().seconds = timer[6].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[6].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[6].transform.rotation;
        }
            // For level 8
        else if (PlayerPrefs.GetInt("Level") == 8)
        {
            Levels[7].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[7].x;
            FindObjectOfType<Timer>().seconds = timer[7].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[7].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[7].transform.rotation;
        }
            // For level 9
        else if (PlayerPrefs.GetInt("Level") == 9)
        {
            Levels[8].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[8].x;
            FindObjectOfType<Timer>().seconds = timer[8].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[8].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[8].transform.rotation;
        }
            // For level 10
        else if (PlayerPrefs.GetInt("Level") == 10)
        {
            Levels[9].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[9].x;
            FindObjectOfType<Timer>().seconds = timer[9].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[9].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[9].transform.rotation;
        }
            // For level 11
        else if (PlayerPrefs.GetInt("Level") == 11)
        {
            Levels[10].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[10].x;
            FindObjectOfType<Timer>().seconds = timer[10].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[10].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[10].transform.rotation;
        }
            // For level 12
        else if (PlayerPrefs.GetInt("Level") == 12)
        {
            Levels[11].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[11].x;
            FindObjectOfType<Timer>().seconds = timer[11].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[11].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[11].transform.rotation;
        }
            // For level 13
        else if (PlayerPrefs.GetInt("Level") == 13)
        {
            Levels[11].gameObject.SetActive(true);
            // Level 13's timer and spawn use index 12, which keeps the Level-minus-one mapping for
            // Pos and timer.
            FindObjectOfType<Timer>().minutes = timer[12].x;
            FindObjectOfType<Timer>().seconds = timer[12].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[12].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[12].transform.rotation;
        }
            // For level 14
        else if (PlayerPrefs.GetInt("Level") == 14)
        {
            Levels[11].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[13].x;
            FindObjectOfType<Timer>().seconds = timer[13].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[13].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[13].transform.rotation;
        }
            // For level 15
        else if (PlayerPrefs.GetInt("Level") == 15)
        {
            Levels[11].gameObject.SetActive(true);
            FindObjectOfType<Timer>().minutes = timer[14].x;
            FindObjectOfType<Timer>().seconds = timer[14].y;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.position = Pos[14].transform.position;
            Vehicles[PlayerPrefs.GetInt("Vehicles", 0)].transform.rotation = Pos[14].transform.rotation;
        }
        // One input mode is chosen from the saved Controls string. Steering wheel and
        // accelerometer are set as a pair, so these branches never turn both on. Any other string
        // leaves the controller's steering settings as they were.
        if (PlayerPrefs.GetString("Controls") == "Arrows")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = false; 
            RCCCarControllerV2.Instance.useAccelerometerForSteer = false;
        }
        else if (PlayerPrefs.GetString("Controls") == "Steering")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = true;
            RCCCarControllerV2.Instance.useAccelerometerForSteer = false;
        }
        else if (PlayerPrefs.GetString("Controls") == "Tilt")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = false;
            RCCCarControllerV2.Instance.useAccelerometerForSteer = true;
        }
        // This is set whatever the Controls branch, so mobile input is on even when no control
        // scheme was saved.
        RCCCarControllerV2.Instance.mobileController = true;
    }
}
