/*
 * Each command runs inside a frame of its own. Do first gives Start to behaviours woken since the
 * last command, then runs the command, then calls Engine.EndOfFrame so that destroys and scene
 * loads take effect. Commands reach the game by reflection on the menu or game-manager script, or
 * by sending a trigger or collision message between a named object and the active Player-tagged
 * truck. Find, Truck and Missing resolve names, and they print a line when nothing matches.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's and the player's part: registers the scenes' builders, loads MainMenu, and turns
/// each typed command into a button press, a contact of the truck or frames of the loop.
/// </summary>
public static class Host
{
    /// <summary>
    /// This is the length of one simulated frame. The wait command converts its seconds into a
    /// count of these.
    /// </summary>
    const float FrameTime = 1f / 30f;

    public static void Start()
    {
        Engine.RegisterScene("MainMenu", Scenes.MainMenu);
        Engine.RegisterScene("Gameplay", Scenes.Gameplay);
        // Reset comes after registration because it clears objects, prefs and time but leaves the
        // builders in place.
        Engine.Reset();
        SceneManager.LoadScene("MainMenu");
        // The load only takes effect here: EndOfFrame runs the MainMenu builder and then awakens
        // its active objects.
        Engine.EndOfFrame();
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public static bool Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs nothing, not even a frame end, and the game keeps going.
        if (words.Length == 0)
            return true;
        // Scripts woken by the previous command run Start before this command acts on them.
        Engine.RunStarts();
        string arg = words.Length > 1 ? words[1] : null;
        try
        {
            switch (words[0])
            {
                case "click": Click(arg, words.Length > 2 ? words[2] : null); break;
                case "enter": Touch(arg, "OnTriggerEnter"); break;
                case "stay": Touch(arg, "OnTriggerStay"); break;
                case "exit": Touch(arg, "OnTriggerExit"); break;
                case "hit":
                    GameObject other = GameObject.Find(arg ?? "");
                    // The name is matched against active objects only. The truck is looked up only
                    // when that object exists, so one bad name prints one line.
                    GameObject hitter = Missing(other, arg) ? null : Truck();
                    if (hitter != null) hitter.SendMessage("OnCollisionEnter", new Collision(other));
                    break;
                case "speed":
                    GameObject truck = Truck();
                    // A missing argument makes float.Parse throw ArgumentNullException, which the
                    // catch below reports.
                    if (truck != null) truck.GetComponent<RCCCarControllerV2>().speed = float.Parse(arg, CultureInfo.InvariantCulture);
                    break;
                case "wait":
                    // Seconds become whole frames: wait 1 gives 30 frames, wait 0.5 gives 15, and
                    // wait 0.01 rounds to 0, which runs none.
                    int frames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / FrameTime);
                    // This stops early once a script quits the application.
                    for (int i = 0; i < frames && !Application.isQuitting; i++)
                        Engine.Frame(FrameTime);
                    break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentNullException)
        {
            // Only malformed or absent numbers are reported here. Any other exception leaves Do.
            Console.WriteLine("bad argument for " + words[0] + ": " + arg);
        }
        // Applies the destroys and the scene load that the command requested.
        Engine.EndOfFrame();
        return !Application.isQuitting;
    }

    /// <summary>An object of the scene by name: an active one first, else an inactive one.</summary>
    public static GameObject Find(string name)
    {
        // GameObject.Find skips inactive objects. The loop below also reaches hidden panels and
        // buttons, which Click may need as targets.
        GameObject found = GameObject.Find(name);
        if (found != null)
            return found;
        foreach (GameObject go in Engine.Objects)
            if (go.name == name)
                return go;
        return null;
    }

    /// <summary>The player's truck: the active object tagged Player.</summary>
    public static GameObject Truck()
    {
        // Gameplay builds four Player-tagged trucks, all inactive. This returns the first active
        // one in creation order, and in MainMenu it finds none.
        foreach (GameObject go in Engine.Objects)
            if (go.tag == "Player" && go.activeInHierarchy)
                return go;
        Console.WriteLine("no truck in this scene");
        return null;
    }

    static bool Missing(GameObject go, string name)
    {
        if (go == null)
            Console.WriteLine("no object named " + name);
        return go == null;
    }

    static void Click(string method, string arg)
    {
        // The menu script wins when both exist. Gameplay builds only the game manager.
        Component controller = UnityEngine.Object.FindObjectOfType<MainMenuScript>();
        if (controller == null)
            controller = UnityEngine.Object.FindObjectOfType<GameManagerScript>();
        // Type.GetMethod with only a name sees public methods only.
        MethodInfo m = controller == null ? null : controller.GetType().GetMethod(method ?? "");
        if (m == null)
        {
            Console.WriteLine("no button for " + method);
            return;
        }
        ParameterInfo[] parameters = m.GetParameters();
        object value = null;
        // An int parameter takes the third word as a number, so click X 3 passes 3. Any other
        // single parameter takes the object of that name, inactive ones included. With no
        // parameter, null is passed and ignored.
        if (parameters.Length == 1 && parameters[0].ParameterType == typeof(int))
            value = int.Parse(arg, CultureInfo.InvariantCulture);
        else if (parameters.Length == 1)
        {
            GameObject target = Find(arg ?? "");
            if (Missing(target, arg))
                return;
            value = target;
        }
        Engine.Call(controller, method, value);
    }

    static void Touch(string name, string message)
    {
        GameObject zone = GameObject.Find(name ?? "");
        GameObject truck = Missing(zone, name) ? null : Truck();
        if (truck == null)
            return;
        // The truck is placed on the zone before the message arrives, as with a real trigger
        // contact.
        truck.transform.position = zone.transform.position;
        // SendMessage calls the method on every script of the zone, passing the truck's Collider.
        zone.SendMessage(message, truck.GetComponent<Collider>());
    }

    static void Show()
    {
        // Time scale keeps up to six decimals. Other numbers go through F with two.
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " timeScale " + Time.timeScale.ToString("0.######", CultureInfo.InvariantCulture));
        string prefs = "prefs";
        foreach (var pref in PlayerPrefs.All)
            prefs += " " + pref.Key + "=" + pref.Value;
        Console.WriteLine(prefs);
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
                continue;
            string path = go.name;
            // Builds the path by walking up the parents, for example Canvas/Balance.
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            Vector3 p = go.transform.position;
            string line = path + " (" + F(p.x) + ", " + F(p.y) + ", " + F(p.z) + ") rotY " + F(go.transform.eulerAngles.y);
            foreach (Component c in go.GetComponents<Component>())
                line += Describe(c);
            Console.WriteLine(line);
        }
    }

    static string Describe(Component c)
    {
        // Each component adds at most one fragment. Unlisted types, such as Transform, add
        // nothing.
        switch (c)
        {
            case Text t: return " text \"" + t.text + "\"";
            case Image i: return " image " + On(i.enabled) + " fill " + F(i.fillAmount) + " alpha " + F(i.color.a);
            case Toggle t: return " toggle " + On(t.isOn);
            case Button b: return " button " + On(b.enabled);
            case Light l: return " light " + F(l.intensity);
            case Animator a: return " animator " + On(a.enabled);
            case Rigidbody r: return " kinematic " + On(r.isKinematic);
            case RCCCarControllerV2 car:
                return " speed " + F(car.speed) + " wheel " + On(car.steeringWheelControl) + " tilt " + On(car.useAccelerometerForSteer) + " mobile " + On(car.mobileController);
            // playerCar goes through Object's bool conversion, so a null or destroyed target
            // prints none.
            case RCCCarCamera cam: return " follows " + (cam.playerCar ? cam.playerCar.name : "none");
            default: return "";
        }
    }

    static string On(bool value)
    {
        return value ? "on" : "off";
    }

    static string F(float value)
    {
        // Formats with a dot in any culture and drops trailing zeros: 2 prints 2, 0.5 prints 0.5.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
