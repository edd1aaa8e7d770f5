using UnityEngine;

public class vRotateObject : MonoBehaviour
{
    public Vector3 rotationSpeed;


    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes rotationSpeed degrees per second about each local axis.
        transform.Rotate(rotationSpeed * Time.deltaTime, Space.Self);
    }
}
