/*
 * Builds the two scenes in code, as the builders that Engine.EndOfFrame calls on a scene load.
 * Each object is created with Make or Label, and the scripts' public fields are wired to the
 * objects and arrays they read. Engine defers every Awake until a builder returns, so fields set
 * after AddComponent are already in place when the scripts wake. Objects created inactive stay
 * asleep until something activates them. The names chosen here are the ones Host's commands look
 * up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code as Unity would load them from scene files: every field that a
/// script reads is set. Art is left out; each model is a blank placeholder object.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Parallel to TruckPrices by index: truck 0 costs 0 and truck 3 costs 2000.
    /// </summary>
    static readonly string[] TruckNames = { "Lorry", "Tipper", "Tanker", "Trailer" };
    static readonly int[] TruckPrices = { 0, 500, 1000, 2000 };

    public static void MainMenu()
    {
        GameObject canvas = Make("Canvas");
        MainMenuScript menu = Make("MenuController").AddComponent<MainMenuScript>();
        menu.coins = Label("Balance", canvas, "");
        menu.MainMenuPanel = Make("MainMenuPanel", canvas);
        // Every panel except MainMenuPanel starts inactive, so its children do not wake until it
        // is shown.
        menu.LevelPanel = Make("LevelPanel", canvas, false);
        menu.ControlSettingPanel = Make("ControlSettingPanel", canvas, false);
        menu.arrowsToggle = Make("ArrowsToggle", menu.ControlSettingPanel).AddComponent<Toggle>();
        menu.steeringToggle = Make("SteeringToggle", menu.ControlSettingPanel).AddComponent<Toggle>();
        menu.tiltToggle = Make("TiltToggle", menu.ControlSettingPanel).AddComponent<Toggle>();
        menu.unsuff = Label("unsuff", canvas, "Not enough coins", false).gameObject;
        menu.success = Label("success", canvas, "Truck unlocked", false).gameObject;

        menu.loadingPanel = Make("loadingPanel", canvas, false);
        // The loading script gets an empty bar, a 0% label, speed 1 and Gameplay as its scene
        // name.
        Loadiing loading = menu.loadingPanel.AddComponent<Loadiing>();
        loading.loading = Make("LoadingBar", menu.loadingPanel).AddComponent<Image>();
        loading.loading.fillAmount = 0f;
        loading.loadTxt = Label("LoadingText", menu.loadingPanel, "0%");
        loading.speed = 1f;
        loading.loadScene = "Gameplay";

        // Creates fifteen buttons, Level1 to Level15, under the inactive LevelPanel. Each has its
        // level number and a Lock child.
        for (int level = 1; level <= 15; level++)
        {
            GameObject button = Make("Level" + level, menu.LevelPanel);
            button.AddComponent<Button>();
            button.AddComponent<LevelIconController>().level = level;
            Make("Lock", button);
        }

        menu.CarSelectionPanel = Make("CarSelectionPanel", canvas, false);
        menu.Cars = new GameObject[4];
        for (int v = 0; v < 4; v++)
        {
            // Only model 0 and its slot start active, so the first truck is the one shown.
            menu.Cars[v] = Make("TruckModel" + v, menu.CarSelectionPanel, v == 0);
            // The inner Make creates a slot named by the index, and the outer one creates its
            // child named from TruckNames, for example CarSelectionPanel/2/Tanker.
            GameObject key = Make(TruckNames[v], Make(v.ToString(), menu.CarSelectionPanel, v == 0));
            Image select = Make("Selected", key).AddComponent<Image>();
            // Only truck 0 starts marked as selected.
            select.enabled = v == 0;
            // Truck 0 gets no buy button, price label or padlock.
            if (v == 0)
                continue;
            Make("Buy" + v, key).AddComponent<Button>();
            Text price = Label("coins", key, TruckPrices[v].ToString());
            GameObject padlock = Make("Padlock", key);
            padlock.AddComponent<Image>();
            // The padlock's script is handed the selection image's object and the price label's
            // object from its own slot.
            UnlockWeapons unlock = padlock.AddComponent<UnlockWeapons>();
            unlock.select = select.gameObject;
            unlock.weaponMoney = price.gameObject;
        }
        Make("Ads").AddComponent<GoogleMobileAdsScript>().interstitialAdID = "interstitial";
    }

    public static void Gameplay()
    {
        GameObject canvas = Make("Canvas");
        GameManagerScript manager = Make("GameManager").AddComponent<GameManagerScript>();
        manager.GameOverPanel = Make("GameOverPanel", canvas, false);
        manager.LevelCompletePanel = Make("LevelCompletePanel", canvas, false);
        manager.PausePanel = Make("PausePanel", canvas, false);
        manager.TimeOverPanel = Make("TimeOverPanel", canvas, false);
        manager.InstructionsPanel = Make("InstructionsPanel", canvas, false);
        manager.Instructions = Label("Instructions", manager.InstructionsPanel, "");
        manager.score = Label("Score", canvas, "");
        manager.ResultText = Label("ResultText", canvas, "");
        manager.rewardedAdID = "rewarded";
        manager.rccCamera = Make("RCCCamera");
        manager.rccCamera.AddComponent<RCCCarCamera>();

        GameObject clock = Make("Timer", canvas);
        clock.AddComponent<Text>();
        // The timer shares the manager's TimeOverPanel.
        clock.AddComponent<Timer>().TimeOverPanel = manager.TimeOverPanel;

        LevelManager levels = Make("LevelManager").AddComponent<LevelManager>();
        levels.Cameramain = manager.rccCamera;
        levels.Vehicles = new GameObject[4];
        manager.dashboardCamera = new GameObject[4];
        GameObject[] cargo = new GameObject[16];
        for (int v = 0; v < 4; v++)
        {
            // Trucks have no parent and start inactive, so their scripts sleep until one is
            // activated. Each carries the tag that Host.Truck looks for.
            GameObject truck = Make("Truck" + v, null, false);
            truck.tag = "Player";
            truck.AddComponent<Rigidbody>();
            truck.AddComponent<Collider>();
            truck.AddComponent<RCCCarControllerV2>();
            truck.AddComponent<GameOver>();
            levels.Vehicles[v] = truck;
            // Each dashboard camera sits at the same index as its truck in Vehicles.
            manager.dashboardCamera[v] = Make("DashboardCamera", truck, false);
            for (int kind = 0; kind < 4; kind++)
                cargo[kind * 4 + v] = Make("Cargo" + kind, truck, false);
        }

        levels.Pos = new Transform[15];
        levels.timer = new Vector2[15];
        for (int i = 0; i < 15; i++)
        {
            levels.Pos[i] = Make("Spawn" + (i + 1)).transform;
            // Spawn points step 100 along x and 10 degrees in yaw. Spawn4 (i=3) sits at x 300
            // facing 30.
            levels.Pos[i].position = new Vector3(100f * i, 0f, 0f);
            levels.Pos[i].eulerAngles = new Vector3(0f, 10f * i, 0f);
            // i / 5 is integer division, so x is 2 for i from 0 to 4, 3 for 5 to 9 and 4 for 10 to
            // 14. y is always 30.
            levels.timer[i] = new Vector2(2 + i / 5, 30f);
        }

        // Creates level roots Level1 to Level12, all inactive. Each sits at the same x as the
        // spawn point with its index.
        levels.Levels = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            levels.Levels[i] = Make("Level" + (i + 1), null, false);
            levels.Levels[i].transform.position = new Vector3(100f * i, 0f, 0f);
            PickupPoint pickup = Make("Pickup", levels.Levels[i]).AddComponent<PickupPoint>();
            // The pickup sits 50 ahead of its root. The inactive drop point is 40 to the side and
            // 300 ahead.
            pickup.transform.position = new Vector3(100f * i, 0f, 50f);
            // Every pickup holds all 16 cargo objects.
            pickup.LoadingWoodBoxes = cargo;
            pickup.Pick_Point = pickup.gameObject;
            pickup.Drop_Point = Make("Drop", levels.Levels[i], false);
            pickup.Drop_Point.transform.position = new Vector3(100f * i + 40f, 0f, 300f);
            int kind = i % 4;
            // The drop gets the four cargo objects of kind i % 4, one per truck. Level6 (i=5) gets
            // entries 4 to 7, the Cargo1 children.
            pickup.Drop_Point.AddComponent<DropPoint>().Barrels = new[] { cargo[kind * 4], cargo[kind * 4 + 1], cargo[kind * 4 + 2], cargo[kind * 4 + 3] };
        }

        GameObject arrow = Make("MapArrow");
        arrow.transform.position = new Vector3(0f, 50f, 0f);
        arrow.AddComponent<ArrowDirection>();
        GameObject fadeImage = Make("FadeImage", canvas, false);
        // The fade image is black with alpha 0, so it is invisible, and its object starts
        // inactive.
        fadeImage.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        Make("Fade").AddComponent<Fade>().fadeImage = fadeImage;
        GameObject wallZone = Make("Wall");
        wallZone.transform.position = new Vector3(0f, 0f, 150f);
        wallZone.AddComponent<WallAnimation>().wall = Make("WallBlock", wallZone);
        // The wall block's Animator starts disabled.
        wallZone.GetComponent<WallAnimation>().wall.AddComponent<Animator>().enabled = false;
        Make("End").AddComponent<GameEnd>();
        Make("Terrain").tag = "Terrain";
        Make("SwarmCenter").AddComponent<SwarmCenter>().speed = 30f;
        Make("Windmill").AddComponent<vRotateObject>().rotationSpeed = new Vector3(0f, 45f, 0f);
        GameObject flash = Make("Flash");
        flash.AddComponent<Light>();
        flash.AddComponent<lightScriptLong>();
        Make("Ads").AddComponent<GoogleMobileAdsScript>().interstitialAdID = "interstitial";
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A new object is already active by itself, so SetActive(true) changes nothing.
        // SetActive(false) hides the object and any children added later.
        go.transform.parent = parent == null ? null : parent.transform;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        // Label is Make plus a Text holding the given string.
        Text label = Make(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
