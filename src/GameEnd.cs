using UnityEngine;

public class GameEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
    }
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            // Any player entry ends the game; the trigger has no one-shot guard, so a second entry
            // calls GameOver again.
            GameManagerScript.Instance.GameOver();
        }
    }
    
}
