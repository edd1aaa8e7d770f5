// Stand-in for the RCC car controller and its camera: state only, no driving physics. The host
// sets speed and moves the truck itself.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public static RCCCarControllerV2 Instance;
    public float speed;
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
    public bool mobileController;

    void Awake()
    {
        Instance = this;
    }
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
