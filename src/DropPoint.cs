/*
 * Ends the level when a Player-tagged collider stays in the trigger at speed 5 or less: it hides
 * four barrels, adds 250 coins, freezes time and reports completion.
 */
using UnityEngine;

public class DropPoint : MonoBehaviour {

    public GameObject[] Barrels;
    bool once;
	// Use this for initialization
	void Start () {
        once = false;
	}
	void OnTriggerStay(Collider col)
    {
        if(col.gameObject.tag == "Player" &&!once  && RCCCarControllerV2.Instance.speed <= 5)
            {
            Barrels[0].SetActive(false);
            Barrels[1].SetActive(false);
            Barrels[2].SetActive(false);
            Barrels[3].SetActive(false);
            // Because of this flag, later stay frames after the first qualifying one do not pay
            // the 250 coins again.
            once = true;
             PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 250);
             Time.timeScale = 0f;
            print("Level Complete");
            GameManagerScript.Instance.LevelComplete();
        }
    }
}
