using UnityEngine;
public class lightScriptLong : MonoBehaviour
{
    public float Sqr;
    bool Impact;

    // Use this for initialization
    void Start()
    {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 5;
        // Squares the starting intensity and keeps its sign, so Sqr is 25 for the intensity of 5
        // set just above.
        Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity * (gameObject.GetComponent<Light>().intensity < 0.0f ? -1 : 1);
    }
   void Update()
    {
        if (Impact)
        {
            // The step is scaled by deltaTime, so the light dims by 4.5 a second at any frame rate
            // (about 0.075 a frame at 60 fps).
            gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.18f; 
            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                // The whole object is destroyed once the light reaches zero, not only the light
                // component.
                Destroy(gameObject);
            }
        }

    }
}
