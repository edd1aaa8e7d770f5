/*
 * Plays the wall's Animator while the Player is inside this trigger and stops it after 4.4
 * seconds. When the Player leaves, it snaps the wall back to its starting position.
 */
using UnityEngine;
using System.Collections;

public class WallAnimation : MonoBehaviour
{
    public GameObject wall;
    Vector3 startingPosition;
    Animator anim;
    // Use this for initialization
    void Start()
    {
        startingPosition = wall.transform.position;
        anim = wall.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            anim.enabled = true;
            StartCoroutine(Wait(4.4f));
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            anim.enabled = false;
            // Restores the position saved in Start, so the next entry animates from the same
            // place.
            wall.transform.position = startingPosition;
        }
    }
    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        anim.enabled = false;
    }
}
