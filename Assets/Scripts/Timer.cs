/*
 * Counts timerValue down by frame time while started and not stopped, and writes it as mm:ss.hh
 * into the Text on the object named Timer. At zero it switches the canvas to its time-up state and
 * calls GameOver on the GameManager beside this component. StopTimer only pauses, and StartTimer
 * resumes from the current value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public int intpart;
    public float decpart;


    public bool timerIsStarted = false;
    public bool timerIsStopped = false;
   
    public float timerValue = 60f;
    public string minutes = "";
    public string seconds = "";
    public string milliseconds = "";

    /// <summary>
    /// Formats as mm:ss.hh; the two decimal digits are the fraction's hundredths, floored like the seconds.
    /// </summary>
    public void SetTimer(float t)
    {

        timerValue = t;
        minutes = Mathf.Floor(timerValue / 60).ToString("00");
        // Seconds are floored before the "00" format, so 59.6 shows as 59, not 60.
        seconds = Mathf.Floor(timerValue % 60).ToString("00");

        intpart = (int)timerValue;
        decpart = timerValue - intpart;
        GameObject.Find("Timer").GetComponent<Text>().text = minutes + ":" + seconds + "." + Mathf.Floor(decpart * 100).ToString("00");
    }

    public void StartTimer()
    {
        timerIsStopped = false;
        timerIsStarted = true;
    }

    public void StopTimer()
    {
        timerIsStopped = true;

    }


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        // A 0.2-second window is used rather than an exact value, since timerValue falls by a
        // whole frame's deltaTime each step; the check runs even while the timer is idle.
        if (timerValue <= 10 && timerValue >= 9.8f)
        {
            GameObject.Find("Canvas").GetComponent<Animator>().SetBool("NotMuchTimeLeft", true);
        }

        if (timerIsStarted && !timerIsStopped)
        {

            timerValue -= Time.deltaTime;


            minutes = Mathf.Floor(timerValue / 60).ToString("00");
            seconds = Mathf.Floor(timerValue % 60).ToString("00");


            // Example: 65.437 gives intpart 65 and decpart 0.437, shown as 01:05.43.
            intpart = (int)timerValue;
            decpart = timerValue - intpart;
            GameObject.Find("Timer").GetComponent<Text>().text = minutes + ":" + seconds + "." + Mathf.Floor(decpart * 100).ToString("00");


            if (timerValue <= 0)
            {
                timerIsStarted = false;
                // The text is overwritten because the last step can go below zero; at -0.01,
                // Floor(-0.01 / 60) is -1, which would show as -01.
                GameObject.Find("Timer").GetComponent<Text>().text = "00:00.00";
                Debug.Log("Time is up");
                GameObject.Find("Canvas").GetComponent<Animator>().SetBool("ShowLevels", false);
                GameObject.Find("Canvas").GetComponent<Animator>().SetBool("Load Level", false);
                GameObject.Find("Canvas").GetComponent<Animator>().SetBool("TimeIsUp", true);
                gameObject.GetComponent<GameManager>().GameOver();
            }

        }
    }
}
