using UnityEngine;

public class GameOver : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnCollisionEnter(Collision col)
    {
        // Touching anything tagged Terrain ends the game at once.
        if(col.gameObject.tag == "Terrain")
        {
            GameManagerScript.Instance.GameOver();
        }
    }

}
