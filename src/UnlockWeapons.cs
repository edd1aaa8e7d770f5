/*
 * At start, if PlayerPrefs marks the parent's name as Unlocked, this hides the buy overlay, shows
 * the select image, hides the price and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockWeapons : MonoBehaviour
{
    public GameObject select;
    public GameObject weaponMoney;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetString(transform.parent.gameObject.name, "locked") == "Unlocked")
        {
            GetComponent<Image>().enabled = false;
            select.GetComponent<Image>().enabled = true;
            weaponMoney.SetActive(false);
            Destroy(gameObject);
        }


    }
}
