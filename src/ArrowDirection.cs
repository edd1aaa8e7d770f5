/*
 * Follows the car found one second after start, copying its x and z position and its yaw while
 * keeping this object's own height and other two rotation axes.
 */
using UnityEngine;

public class ArrowDirection : MonoBehaviour
{

    public Transform target;
    Vector3 followPosition;
    Vector3 followAngles;

    void Start()
    {
        Invoke("FindTarget",1f);
    }
    void FindTarget()
    {
        target = FindObjectOfType<RCCCarControllerV2>().transform;
        // These values are captured once here, and Update overwrites only x, z and yaw, so the
        // height and the x and z tilt stay as they were at this moment.
        followPosition = transform.position;
        followAngles = transform.eulerAngles;
    }
    void Update()
    {
        if (target)
        {
            followPosition.x = target.position.x;
            followPosition.z = target.position.z;
            transform.position = followPosition;
            followAngles.y = target.eulerAngles.y;
            transform.eulerAngles = followAngles;
            
        }
    }


}
