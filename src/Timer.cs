/*
 * Shows race time while the race runs and the game is not paused, formats it as minutes, seconds
 * and hundredths, and stores it in Constants.currentTime.
 */
using UnityEngine;
using Tapjoy;

public class Timer : MonoBehaviour
{
    private float elapsedTime;
    private float minutes;
    private float seconds;
    private float fraction;

    public GameObject timerLabel;

    private void Start()
    {

    }

    private void Update()
    {
        if (!Constants.isGamePause && Constants.raceStatus)
        {
            CountUp();
        }
    }

    private void CountUp()
    {
        // Elapsed time counts from Constants.startTime on the timeSinceLevelLoad clock.
        elapsedTime = Time.timeSinceLevelLoad - Constants.startTime;

        minutes = Mathf.Floor(elapsedTime / 60);
        seconds = Mathf.Floor(elapsedTime % 60);
        // For 75.25 s elapsed: minutes 1, seconds 15 and fraction 25, shown as "01:15:25".
        fraction = Mathf.Floor((elapsedTime * 100) % 100);

        Constants.currentTime = elapsedTime;

        string timerText = string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);

        timerLabel.GetComponent<UILabel>().text = timerText;
    }
}
