/*
 * Runs a level scene and is reached through the static Instance that Start assigns. It shows the
 * instructions, pause, game-over and level-complete panels, drives Time.timeScale, and turns
 * steering-wheel input off and on when the saved Controls value is Steering. Progress and coins
 * are kept in PlayerPrefs. Ads come from AdMob, for the rewarded video and, through
 * GoogleMobileAdsScript, the interstitial, and from Unity Ads. A completed reward from either
 * source sets the timer to one minute two seconds and hides the time-over panel.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
public class GameManagerScript : MonoBehaviour
{
    public GameObject GameOverPanel;
    public GameObject LevelCompletePanel;
    public GameObject PausePanel;
    public GameObject TimeOverPanel;
    public GameObject InstructionsPanel;
    public Text Instructions;
    public Text score;
    public GameObject rccCamera;
    public GameObject[] dashboardCamera;
    GameObject otherCamera;
    int startLevel;
    int level;
    bool once2;
    bool once1;
    bool dashboardCameraOn;
    /// <summary>
    /// It is assigned in Start rather than Awake, so it stays unset until this object's Start has
    /// run.
    /// </summary>
    public static GameManagerScript Instance;
    bool once;
    // Rewards video on Admob
    private RewardBasedVideoAd rewardBasedVideo; // we will use this to show reward based ad video
    public string rewardedAdID;  //reward based ad video ID
    public Text ResultText;      //Text that nofity the user with message
    private bool AdhasShown;     // to check if reward base ads has been shown
    // Use this for initialization
    void Start ()
    {
        Time.timeScale = 1f;
        Instance = this;
        dashboardCameraOn = false;
        // The saved vehicle index picks the dashboard camera, and an index outside
        // dashboardCamera's length throws here.
        otherCamera = dashboardCamera[PlayerPrefs.GetInt("Vehicles", 0)].gameObject;
        Instruction();
        AdhasShown = false;
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        ResultText.gameObject.SetActive(false);
        RequestRewardBasedVideo();

        // OnDestroy removes this handler, so the RewardBasedVideoAd instance does not call back
        // into this manager after it is destroyed.
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        GoogleMobileAdsScript.Instance.RequestInterstitial();
    }

    void OnDestroy()
    {
        if (rewardBasedVideo != null)
        {
            rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Coins are read again from PlayerPrefs every frame, so the award added at the drop point
        // appears without any explicit refresh.
        score.text = PlayerPrefs.GetInt("Coins", 0).ToString();

    }
    public void GameOver()
    {
        GameOverPanel.gameObject.SetActive(true);
        if (PlayerPrefs.GetString("Controls") == "Steering")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = false;
        }
        GoogleMobileAdsScript.Instance.ShowInterstitial();
        GoogleMobileAdsScript.Instance.RequestInterstitial();
        // This near-zero scale all but stops physics and Invoke timers.
        Time.timeScale = 0.000001f;
    }
    public void Restart()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 0.000001f;
    }
    public void Next()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void Pause()
    {
        PausePanel.gameObject.SetActive(true);
        Time.timeScale = 0.000001f;
        if (PlayerPrefs.GetString("Controls") == "Steering")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = false;
        }

        GoogleMobileAdsScript.Instance.ShowInterstitial();
        GoogleMobileAdsScript.Instance.RequestInterstitial();
    }

    public void LevelComplete ()
    {
        LevelCompletePanel.gameObject.SetActive(true);
        // StartLevel is the highest unlocked level and Level is the one being played, and both
        // default to 1.
        startLevel = PlayerPrefs.GetInt("StartLevel", 1);
        level = PlayerPrefs.GetInt("Level", 1);
        if(PlayerPrefs.GetString("Controls")== "Steering")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = false;
        }
        // Progress is unlocked only when the current level is at or beyond the newest unlocked
        // one. With StartLevel 3 and Level 3, StartLevel becomes 4, while replaying Level 2 leaves
        // it at 3. once1 stops a second call from unlocking twice.
        if (startLevel <= level && !once1)
        {
            
            PlayerPrefs.SetInt("StartLevel", ++level);
            once1 = true;
            Time.timeScale = 0.000001f;
        }
        // Unity Ads is shown when ready. Otherwise an AdMob interstitial is shown and a new one is
        // requested.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            GoogleMobileAdsScript.Instance.ShowInterstitial();
            GoogleMobileAdsScript.Instance.RequestInterstitial();
        }
    }
    public void Resume()
    {
        PausePanel.gameObject.SetActive(false);
        Time.timeScale = 1f;
        if (PlayerPrefs.GetString("Controls") == "Steering")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = true;
        }

    }
    public void Instruction()
    {
        InstructionsPanel.SetActive(true);
        Instructions.text = "Go on Green Point that you can see in the map and loard the luggage and drop to the desination within the time.";
        if (PlayerPrefs.GetString("Controls") == "Steering")
        {
            RCCCarControllerV2.Instance.steeringWheelControl = false;
        }
    }
    public void CloseIntstruction()
    {
        InstructionsPanel.SetActive(false);
        Time.timeScale = 0.99999f;
    }

    public void cameracheck()
    {
        // Swaps between the follow camera and the selected vehicle's dashboard camera.
        // dashboardCameraOn starts false, so the first call switches to the dashboard.
        if (!dashboardCameraOn)
        {
            rccCamera.gameObject.SetActive(false);
            otherCamera.gameObject.SetActive(true);
            dashboardCameraOn = true;
        }
        else
        {
            rccCamera.gameObject.SetActive(true);
            otherCamera.gameObject.SetActive(false);
            dashboardCameraOn = false;
        }
    }

    public void RequestRewardBasedVideo()
    {
        // to create a new AdRequest and load Reward based add
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedAdID);

    }
    public void ShowRewardedVideoAds()
    {
        // AdMob is tried first, and a new load is requested right after Show. The Unity Ads
        // rewardedVideo placement is the fallback, and if neither is ready a message shows for two
        // seconds.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            RequestRewardBasedVideo();

        }
        else if (Advertisement.IsReady("rewardedVideo"))
        {

            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            ResultText.gameObject.SetActive(true);
            ResultText.text = "Sorry,the ad is not available";
            Invoke("Setoff", 2.0f);
        }
    }
    /// <summary>
    /// Only a finished Unity Ads view grants time, while skipped or failed views do nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GiveReward();
                ResultText.gameObject.SetActive(true);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
    private void GiveReward()
    {
        ResultText.text = "Great, you have been rewarded with extra time"; // Give the User some reward

        Invoke("Setoff", 2.0f);
        // The extra time is a fixed 1 minute 2 seconds that replaces whatever the timer held.
        // timeOver and Once are then reset on Timer.instance, and the time scale returns to just
        // under 1.
        FindObjectOfType<Timer>().minutes = 1f;
        FindObjectOfType<Timer>().seconds = 2f;
        Timer.instance.timeOver = false;
        Timer.instance.Once = true;
        TimeOverPanel.SetActive(false);
        Time.timeScale = 0.9999f;

          
       
    }
    /// <summary>
    /// AdMob raises this when a rewarded video pays out, and it applies the same time extension as
    /// GiveReward.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        ResultText.gameObject.SetActive(true);
        ResultText.text = "Great, you have been rewarded with extra time"; // Give the User some reward
       
        Invoke("Setoff", 2.0f);
            FindObjectOfType<Timer>().minutes = 1f;
        FindObjectOfType<Timer>().seconds = 2f;
        Timer.instance.timeOver = false;
        Timer.instance.Once = true;
        TimeOverPanel.SetActive(false);
        Time.timeScale = 0.9999f;
    }
    /// <summary>
    /// Invoked two seconds after an ad message to hide it again.
    /// </summary>
    void Setoff()
    {
        ResultText.gameObject.SetActive(false);
        AdhasShown = false;
    }
    
}
