/*
 * Runs the main menu by turning its panels on and off, saving the player's choices to PlayerPrefs
 * and spending saved coins on vehicles. The "Controls", "Level" and "Vehicles" keys it writes and
 * the "Coins" balance it shows and lowers are shared with gameplay scripts: PickupPoint reads
 * Level and Vehicles and adds to Coins. Each navigation method turns on one panel and turns off
 * the panel being left.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyRoads3D;

public class MainMenuScript : MonoBehaviour
{


    public GameObject LevelPanel;
    public GameObject MainMenuPanel;
    public GameObject loadingPanel;
    public GameObject ControlSettingPanel;
    public GameObject BuyPanel;
    public Text coins;
	public GameObject unsuff;
	public GameObject success;
	public GameObject carParent;
	public GameObject[] Cars;
	public GameObject CarSelectionPanel;
    public Toggle steeringToggle;
    public Toggle arrowsToggle;
    public Toggle tiltToggle;
    public static MainMenuScript Instance;
    public string rewardedAdID;
    public Text ResultText;
    // Use this for initialization
 

    void Start()
    {
        Time.timeScale = 1f;
        QualitySettings.SetQualityLevel(0, true);
        coins.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        // A missing key reads as an empty string, so the first run saves Arrows as the default. An
        // unknown saved value leaves every toggle as it was set in the scene.
        if (PlayerPrefs.GetString("Controls") == string.Empty)
        {
            PlayerPrefs.SetString("Controls", "Arrows");



            arrowsToggle.isOn = true;
        }
        else if (PlayerPrefs.GetString("Controls") == "Arrows")
        {
            arrowsToggle.isOn = true;
        }
        else if (PlayerPrefs.GetString("Controls") == "Steering")
        {
            steeringToggle.isOn = true;
        }
        else if (PlayerPrefs.GetString("Controls") == "Tilt")
        {
            tiltToggle.isOn = true;
        }

        Instance = this;

      
        GoogleMobileAdsScript.Instance.RequestInterstitial();
    }
       
    

    public void levelpanel()
    {
        LevelPanel.SetActive(true);
		CarSelectionPanel.SetActive(false);
    }

    public void Play()
    {
        LevelPanel.gameObject.SetActive(true);

        MainMenuPanel.gameObject.SetActive(false);
    }
	public void carSelect()
	{
		CarSelectionPanel.SetActive (true);
		MainMenuPanel.SetActive (false);	
	}

    public void Settings()
    {
        ControlSettingPanel.gameObject.SetActive(true);
        MainMenuPanel.gameObject.SetActive(false);
        
        

    }


    public void Quit()

    {
        Application.Quit();

    }
    public void Back()
    {
        LevelPanel.gameObject.SetActive(false);

        ControlSettingPanel.gameObject.SetActive(false);
        MainMenuPanel.gameObject.SetActive(true);
        // Shows the loaded interstitial, then requests the next one so that a later Back has one
        // ready.
        GoogleMobileAdsScript.Instance.ShowInterstitial();
        GoogleMobileAdsScript.Instance.RequestInterstitial();
    }
    public void Nextlevelpanel()
    {
        LevelPanel.SetActive(true);
    }

    void OffBuyPanel()
    {
        BuyPanel.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
        BuyPanel.SetActive(false);
    }

    public void TiltA()
    {
        PlayerPrefs.SetString("Controls", "Tilt");
    }

    public void Steering()
    {
        PlayerPrefs.SetString("Controls", "Steering");
    }

    public void Arrows()
    {
        PlayerPrefs.SetString("Controls", "Arrows");
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void StartLevelNo(int level)
    {
        // PickupPoint reads this value to choose the cargo. This method only switches to the
        // loading panel and loads no scene itself.
        PlayerPrefs.SetInt("Level", level);
        
        LevelPanel.SetActive(false);
        loadingPanel.SetActive(true);
    }

    public void backlevel()
    {
		CarSelectionPanel.SetActive (false);
        LevelPanel.SetActive(false);

        ControlSettingPanel.gameObject.SetActive(false);
        MainMenuPanel.SetActive(true);
    }

	public void Next(GameObject next)
	{
		// The button object's name must be a number that indexes Cars. A non-numeric name makes
		// int.Parse throw.
		Cars [int.Parse (next.name)].SetActive (true);
		print ("next: " + Cars [int.Parse (next.name)]);
		next.SetActive (true);
	}
	public void Prev(GameObject prev)
	{
		Cars [int.Parse (prev.name)].SetActive (true);
		prev.SetActive (true);
    }
	public void This(GameObject th)
	{
		Cars [int.Parse (th.name)].SetActive (false);

		th.SetActive (false);	
	}

	public void Select(GameObject thisButton)
	{
		
		// Saves the vehicle index parsed from the button's name. PickupPoint reads it back as
		// Vehicles, with 0 as the default.
		PlayerPrefs.SetInt ("Vehicles", int.Parse (thisButton.transform.name));
	}

	public void BuyVehicle(GameObject buyButton)
	{
		// The price is the number shown by the active object named coins, not by the coins field.
		int coin = int.Parse (GameObject.Find ("coins").GetComponent<Text> ().text);
		print (coin);
		// With a balance of 1000 and a price of 750, the purchase goes through and 250 is saved
		// and shown. A price of 1200 shows the insufficient-funds message instead.
		if (PlayerPrefs.GetInt ("Coins", 0) < coin) 
		{
			unsuff.SetActive (true);
			// Invoke finds the method by its name, so renaming UnsuffFunc or SuccessFunc stops the
			// message from hiding.
			Invoke ("UnsuffFunc", 2f);
		} 
		else
		{
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - coin);
			print (PlayerPrefs.GetInt ("Coins"));
			// UnlockWeapons.Start reads this same key, the parent object's name, to hide the buy
			// overlay on later loads.
			PlayerPrefs.SetString (buyButton.transform.parent.gameObject.name, "Unlocked");
			print (PlayerPrefs.GetString (buyButton.transform.parent.gameObject.name));
			coins.text = PlayerPrefs.GetInt ("Coins", 0).ToString ();
			buyButton.SetActive (false);
			GameObject.Find ("coins").gameObject.SetActive (false);
			success.SetActive (true);
			Invoke ("SuccessFunc", 2f);
		}
	}
	void UnsuffFunc()
	{
		unsuff.SetActive (false);
	}
	void SuccessFunc()
	{
		success.SetActive (false);
	}

	public void backcarselect()
	{
		CarSelectionPanel.SetActive (false);
		MainMenuPanel.SetActive (true);	
	}
}
