/*
 * Animates a loading bar toward full with a percent label, and starts one async load of loadScene
 * once the fill passes 60%.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loadiing : MonoBehaviour
{
    public Image loading;
    public Text loadTxt;
    public float speed;
    public string loadScene;
    bool once;
    bool loadOnce;
	// Use this for initialization
	void Start ()
    {
        once = false;
        loadOnce = false;
	}
	
	// Update is called once per frame
	void Update ()
    {

        // Lerp moves a fixed fraction of the remaining gap each frame: with speed 1 at 60 fps, 0.5
        // becomes about 0.508, so the bar slows as it nears 100%.
        loading.fillAmount = Mathf.Lerp(loading.fillAmount, 1f,speed * Time.deltaTime);
        loadTxt.text = (Mathf.Round(loading.fillAmount * 100)).ToString() + "%";
        if (loading.fillAmount > 0.6f && !loadOnce)
        {
            Application.LoadLevelAsync(loadScene);
            loadOnce = true;
        }
        if (loading.fillAmount > 0.25f && !once)
        {
            once = true;

        }

    }
}
