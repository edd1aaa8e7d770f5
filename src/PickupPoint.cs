/*
 * Loads cargo onto the player's truck when it enters this trigger, then moves the objective to the
 * drop point. On the first entry it shows one cargo object chosen by the Level and Vehicles values
 * the main menu saved. It also freezes the truck by making its Rigidbody kinematic and schedules
 * two delayed calls. At 2 seconds the pick point hides, the drop point appears and 250 coins are
 * added; at 3 seconds the truck is released. The once flag keeps later entries from repeating any
 * of this.
 */
using UnityEngine;

public class PickupPoint : MonoBehaviour
{
    /// <summary>
    /// Indexed 0 to 15 by level and vehicle: the levels cycle through four groups of four, and the
    /// vehicle picks one object within the group.
    /// </summary>
    public GameObject[] LoadingWoodBoxes;

    public GameObject Pick_Point;
    public GameObject Drop_Point;
    /// <summary>
    /// The object that set off loading, kept so that OnEngine can unfreeze it after the delay.
    /// </summary>
    GameObject truck;
    /// <summary>
    /// Set after the first Player entry, so the cargo, the reward and the freeze happen only once
    /// for each instance.
    /// </summary>
    bool once;
    int level;
    int vehicle;


    // Use this for initialization
    void Start()
    {
        // Read only once, at Start, so changes to these keys after the scene starts are not seen.
        // Missing keys give level 1 and vehicle 0.
        level = PlayerPrefs.GetInt("Level",1);
        vehicle = PlayerPrefs.GetInt("Vehicles",0);
        print(level);
        print(vehicle);
        once = false;
    }

    void OnTriggerEnter(Collider col)
    {
        // Only objects tagged Player start loading; every other object entering the trigger is
        // ignored.
        if (col.gameObject.tag == "Player"&& !once)
        {
            // Scheduled before the cargo is chosen, so the reward and the drop point still follow
            // when no cargo object matches.
            Invoke("WaitForSecond", 2f);


            // The chain works out to index ((level - 1) % 4) * 4 + vehicle. Level 6 with vehicle 2
            // gives (5 % 4) * 4 + 2 = 6, and level 15 with vehicle 3 gives 2 * 4 + 3 = 11. A level
            // outside 1 to 15 or a vehicle outside 0 to 3 shows no cargo.
            if (level == 1)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[0].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[1].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[2].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[3].gameObject.SetActive(true);
            }
            else if (level == 2)
            {
                // Levels 2, 6, 10 and 14 use indices 4 to 7. Here each branch also logs which
                // vehicle's barrels it showed.
                if (vehicle == 0)
                {
                    LoadingWoodBoxes[4].gameObject.SetActive(true);
                    print("Vehicle 1 Barrels");

                }
                else if (vehicle == 1)
                {
                    LoadingWoodBoxes[5].gameObject.SetActive(true);
                    print("Vehicle 2 Barrels");
                }
                else if (vehicle == 2)
                {
                    LoadingWoodBoxes[6].gameObject.SetActive(true);
                    print("Vehicle 3 Barrels");
                }
                else if (vehicle == 3)
                {
                    LoadingWoodBoxes[7].gameObject.SetActive(true);
                    print("Vehicle 4 Barrels");
                }
            }
            else if (level == 3)
            {
                // Levels 3, 7, 11 and 15 use indices 8 to 11.
                if (vehicle == 0)
                    LoadingWoodBoxes[8].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[9].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[10].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[11].gameObject.SetActive(true);
            }
            else if (level == 4)
            {
                // Levels 4, 8 and 12 use indices 12 to 15, the last group, so LoadingWoodBoxes
                // needs at least sixteen entries.
                if (vehicle == 0)
                    LoadingWoodBoxes[12].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[13].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[14].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[15].gameObject.SetActive(true);
            }
            else if (level == 5)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[0].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[1].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[2].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[3].gameObject.SetActive(true);
            }
            else if (level == 6)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[4].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[5].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[6].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[7].gameObject.SetActive(true);
            }
            else if (level == 7)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[8].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[9].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[10].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[11].gameObject.SetActive(true);
            }
            else if (level == 8)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[12].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[13].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[14].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[15].gameObject.SetActive(true);
            }
            else if (level == 9)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[0].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[1].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[2].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[3].gameObject.SetActive(true);
            }
            else if (level == 10)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[4].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[5].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[6].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[7].gameObject.SetActive(true);
            }
            else if (level == 11)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[8].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[9].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[10].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[11].gameObject.SetActive(true);
            }
            else if (level == 12)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[12].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[13].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[14].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[15].gameObject.SetActive(true);
            }
            else if (level == 13)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[0].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[1].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[2].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[3].gameObject.SetActive(true);
            }
            else if (level == 14)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[4].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[5].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[6].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[7].gameObject.SetActive(true);
            }
            else if (level == 15)
            {
                if (vehicle == 0)
                    LoadingWoodBoxes[8].gameObject.SetActive(true);
                else if (vehicle == 1)
                    LoadingWoodBoxes[9].gameObject.SetActive(true);
                else if (vehicle == 2)
                    LoadingWoodBoxes[10].gameObject.SetActive(true);
                else if (vehicle == 3)
                    LoadingWoodBoxes[11].gameObject.SetActive(true);
            }

            truck = col.gameObject;
            // Physics no longer moves a kinematic Rigidbody, which holds the truck still while it
            // is loaded. The entering object must have a Rigidbody.
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            // Fires one second after the 2-second reward. Both Invoke delays run on scaled time,
            // so a lower timeScale stretches them.
            Invoke("OnEngine", 3f);
            // Set only after the cargo, the freeze and both timers are in place. Everything from
            // the check to here runs in one callback, so a second entry cannot start in between.
            once = true;
        }
    }

    void WaitForSecond()
    {
        Pick_Point.SetActive(false);
        Drop_Point.SetActive(true);

        // Reading Coins with no default returns 0 when the key is missing, so the first reward
        // saves 250. The main menu shows and spends this balance.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 250);



    }
    void OnEngine()
    {
        // Puts the truck saved at entry back under physics control so it can move again.
        truck.GetComponent<Rigidbody>().isKinematic = false;

    }
}
