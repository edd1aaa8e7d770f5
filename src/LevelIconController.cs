/*
 * Enables a level-select button when its level is at or below the saved StartLevel and then hides
 * its first child, otherwise disabling the button; StartLevel is read once in Start, but the check
 * repeats every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIconController : MonoBehaviour {

    public int level;
    int startLevel;
	// Use this for initialization
	void Start ()
    {
        startLevel = PlayerPrefs.GetInt("StartLevel", 1);

    }
	
	// Update is called once per frame
	void Update ()
    {
	 if(level <= startLevel)
        {
            GetComponent<Button>().enabled = true;
            if (transform.childCount > 0)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
     else
        {
            GetComponent<Button>().enabled = false;
        }
	}
}
