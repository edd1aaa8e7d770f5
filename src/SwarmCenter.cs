using UnityEngine;

public class SwarmCenter : MonoBehaviour
{
	public float speed;
	// Use this for initialization
	void Start ()
	{
		// Each instance starts at a random heading between 0 and 360 degrees.
		transform.Rotate (new Vector3 (0, Random.Range (0f, 360f), 0));
	}
	
	// Update is called once per frame
	void Update ()
	{
		// speed is degrees per second about Y.
		transform.Rotate (new Vector3 (0, speed * Time.deltaTime, 0));
	}
}
