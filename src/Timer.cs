/*
 * Counts a minutes:seconds timer down each frame and writes it to the Text on this object. Once
 * minutes fall below zero, it shows the time-over panel and slows the game to a fifth of normal
 * speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text CounterText;
    public float seconds;
    public float minutes;
    public GameObject TimeOverPanel;
    public static Timer instance;
    public bool timeOver;
    public bool Once;
    // Use this for initialization
    void Start()
    {
        CounterText = GetComponent<Text>();
        Once = true;
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (!timeOver)
        {
            seconds -= Time.deltaTime;
            if (seconds <= 0)
            {
                minutes--;
                // Rolls over to 59, not 60. Starting at 01:05, the display reads 00:59 after five
                // seconds, and time runs out when minutes reach -1.
                seconds = 59;

            }
            if (minutes < 0)
            {
                timeOver = true;
            }



        }
        else if (timeOver)
        {
            minutes = 0;
            seconds = 0;
            if (Once)
            {


                TimeOverPanel.gameObject.SetActive(true);

                Time.timeScale = 0.2f;
                Once = false;
            }

        }
        CounterText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }
}
