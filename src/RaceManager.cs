/*
 * Tracks the player's lap and race position on screen, ends the race and completes the shared
 * result list. Start links the four cars' lap trackers, finds the waypoint container and the two
 * labels, and resets the shared race state in Constants. Each frame, while the race is running or
 * paused and not yet complete, SetPositions ranks car 0 against the other three. Once car 0 passes
 * lap 2 it flags completion, and two seconds later GameCompleted stops the race, appends
 * unfinished AI racers through GenerateScores and loads the race-complete menu.
 */
using UnityEngine;

public class RaceManager : MonoBehaviour {

	/// <summary>
	/// Index 0 is the player car whose lap and position are shown. Start needs at least four
	/// entries, each carrying a RaceManagerClient.
	/// </summary>
	public Transform[] target;

	private Transform[] wayPointsArray;
	private RaceManagerClient[] cars = new RaceManagerClient[4];	//complete list of all racers
	private UILabel currentPositionLabel;
	private UILabel currentLapLabel;
	
	private int pos = 4;
	/// <summary>
	/// Number of the other three cars that car 0 is currently ahead of, rebuilt from zero on each
	/// SetPositions call.
	/// </summary>
	private int rank;

	// Use this for initialization
	void Start () {
		cars[0] = target[0].gameObject.GetComponent("RaceManagerClient") as RaceManagerClient;
		cars[1] = target[1].gameObject.GetComponent("RaceManagerClient") as RaceManagerClient;
		cars[2] = target[2].gameObject.GetComponent("RaceManagerClient") as RaceManagerClient;
		cars[3] = target[3].gameObject.GetComponent("RaceManagerClient") as RaceManagerClient;
		// GetComponentsInChildren includes the container itself, so index 0 is the container and
		// the waypoints start at index 1.
		wayPointsArray = GameObject.Find("check").GetComponentsInChildren<Transform>();
		currentPositionLabel = GameObject.FindGameObjectWithTag("PositionLabel").gameObject.GetComponent<UILabel>();
		currentLapLabel = GameObject.FindGameObjectWithTag("LapLabel").gameObject.GetComponent<UILabel>();
		// A new race starts from a clean state, whatever the last race left, and shows the map.
		Constants.raceStatus = false;
		Constants.isGameComplete = false;
		Constants.unlockLevelStatus = false;
		Constants.positionList = "";
		Constants.playerResult.Clear();
		Constants.showMap = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Ranking continues while the game is paused. It stops once the race is complete, so
		// SetPositions schedules the completion call only once.
		if(Constants.isGamePause || Constants.raceStatus)
		{
			if(!Constants.isGameComplete)
			{
				SetPositions();
			}
		}
	}
	
	
	/// <summary>
	/// Marks the race as running and records its start time relative to the level load.
	/// </summary>
	void StartRace()
	{
		Constants.raceStatus = true;
		Constants.startTime = Time.timeSinceLevelLoad;
	}
	
	void FinishRace()
	{
		Constants.raceStatus = false;
		Constants.startTime  = Time.timeSinceLevelLoad;
	}
	
	void SetPositions()
	{
		// Laps start at 1, so a lap above 2 means car 0 has finished its second lap.
		if(cars[0].currentLap > 2)
		{
			Constants.isGameComplete = true;
            Invoke("GameCompleted", 2.0f);
			 // Unlocks only if fewer than three names are recorded as finished at this moment.
			 if(Constants.playerResult.Count < 3)
            {
                Constants.unlockLevelStatus = true;
            }
            return;
		}
        rank = 0;
		// A car counts as behind car 0 if it is on an earlier lap, or on the same lap at a lower
		// waypoint. On the same lap and waypoint it counts if it is farther from the next
		// waypoint. A car on a later lap never counts.
		for(int i=1; i < 4; i++)
		{	
			if(cars[0].currentWayPoint > cars[i].currentWayPoint && (cars[0].currentLap == cars[i].currentLap))
			{
				rank = rank + 1;
			}
			else if(cars[0].currentWayPoint == cars[i].currentWayPoint && (cars[0].currentLap == cars[i].currentLap))
			{
				// On the same waypoint and lap, whoever is nearer the next waypoint is ahead. After the
				// last waypoint the next is waypoint 1 again.
				if(Vector3.Distance(target[0].transform.position, wayPointsArray[cars[0].currentWayPoint % (wayPointsArray.Length - 1) + 1].position) < Vector3.Distance(target[i].transform.position, wayPointsArray[cars[0].currentWayPoint % (wayPointsArray.Length - 1) + 1].position ))
				{
					rank = rank + 1;				
				}
			}
			else if(cars[0].currentLap > cars[i].currentLap)
			{	
				rank = rank + 1;
			}
		}
		
		currentLapLabel.text = "LAP   " + cars[0].currentLap.ToString()+ "/2";
		// Position is four minus the cars beaten. For example, ahead of two cars gives "POS
		// 2/4".
		currentPositionLabel.text = "POS   " + (4-rank).ToString()+ "/4";
	}


    void GameCompleted()
    {
        Constants.raceStatus = false;
        GenerateScores();
        Instantiate(Resources.Load("Menu/RaceCompleteMenu"));
    }

    /// <summary>
    /// Appends each AI racer not yet in playerResult, in a fixed order. Each one adds two seconds
    /// to currentTime, so unfinished racers rank behind all finishers, two seconds apart.
    /// </summary>
    void GenerateScores()
    {
        if (!Constants.playerResult.Contains("Jhon"))
        {
            Constants.currentTime += 2.0f;
            // The time is shown as minutes:seconds:hundredths. For example, 125.5 gives 02:05:50.
            Constants.positionList = Constants.positionList + "Jhon        :   " + string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(Constants.currentTime / 60), Mathf.Floor(Constants.currentTime % 60), Mathf.Floor((Constants.currentTime * 100) % 100)) + "\n";
            Constants.playerResult.Add("Jhon");
        }
        if (!Constants.playerResult.Contains("Morkel"))
        {
            Constants.currentTime += 2.0f;
            Constants.positionList = Constants.positionList + "Morkel    :   " + string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(Constants.currentTime / 60), Mathf.Floor(Constants.currentTime % 60), Mathf.Floor((Constants.currentTime * 100) % 100)) + "\n";
            Constants.playerResult.Add("Morkel");
        }
        if (!Constants.playerResult.Contains("David"))
        {
            Constants.currentTime += 2.0f;
            Constants.positionList = Constants.positionList + "David      :   " + string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(Constants.currentTime / 60), Mathf.Floor(Constants.currentTime % 60), Mathf.Floor((Constants.currentTime * 100) % 100)) + "\n";
            Constants.playerResult.Add("David");
        }
      
    }

}
