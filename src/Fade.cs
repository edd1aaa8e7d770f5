/*
 * Fades a UI image in and then out when a Player-tagged collider enters the trigger. Entry shows
 * the image, and half a second later FadeInThenOut sets the target alpha to 1 and then 0; each
 * frame, Update eases the image's alpha toward whichever target is current.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

        public GameObject fadeImage;
        float FadeRate;

        private Image image;
        private float targetAlpha;


        void Start()
        {
            FadeRate = 1;
            image = fadeImage.GetComponent<Image>();
            // Starting the target at the current alpha means Update changes nothing until FadeIn
            // or FadeOut is called.
            targetAlpha = image.color.a;

        }
  

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            fadeImage.SetActive(true);
            Invoke("FadeInThenOut", 0.5f);
        }
    }
        void Update()
        {


            Color curColor = image.color;
            float alphaDiff = Mathf.Abs(curColor.a - targetAlpha);
            if (alphaDiff > 0.0001f)
            {


                // Lerp closes FadeRate times deltaTime of the remaining gap each frame, about 1/60
                // at 60 fps, so the fade slows as it nears the target.
                curColor.a = Mathf.Lerp(curColor.a, targetAlpha, FadeRate * Time.deltaTime);
                image.color = curColor;


            }


        }
        public void FadeOut()
        {
            targetAlpha = 0.0f;
        }
        public void FadeIn()
        {
            targetAlpha = 1.0f;

        }
    void FadeInThenOut()
    {
        FadeIn();
        // Timeline after FadeInThenOut: fade in, start fading out at 3 s, hide the image at 4 s, so
        // the fade-out gets only about a second.
        Invoke("FadeOut", 3f);
        Invoke("OFF_FadeImage", 4f);
    }
    void OFF_FadeImage()
    {
        fadeImage.SetActive(false);
    }
    }
