using UnityEngine;

public class ArrowDirection : MonoBehaviour
{

    public Transform target;
    Vector3 temp1;
    Vector3 temp2;

    void Start()
    {
        // The player car is looked up one second late; until then target stays unset and Update
        // does nothing.
        Invoke("Fucn",1f);
    }
    void Fucn()
    {
        target = FindObjectOfType<RCCCarControllerV2>().transform;
        temp1 = transform.position;
        temp2 = transform.eulerAngles;
    }
    void Update()
    {
        if (target)
        {
            // Only x and z follow the car; the height and the x and z rotation keep the values
            // captured when the target was found.
            temp1.x = target.position.x;
            temp1.z = target.position.z;
            transform.position = temp1;
            temp2.y = target.eulerAngles.y;
            transform.eulerAngles = temp2;
            
        }
    }


}
