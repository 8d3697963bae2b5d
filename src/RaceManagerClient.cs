/*
 * Counts laps and the latest waypoint for one car from the trigger colliders it drives through.
 * When its second lap ends, it appends the car to the shared finish list in Constants. RaceManager
 * reads currentWayPoint and currentLap to rank the player, so entries made here appear in the
 * order the cars cross the line.
 */
using UnityEngine;

public class RaceManagerClient : MonoBehaviour {

	/// <summary>
	/// Hidden in the inspector but public, so RaceManager can compare waypoints between cars.
	/// </summary>
	[HideInInspector]
	public int currentWayPoint;
	public int currentLap;
	private int checkForLaps;
	
	// Use this for initialization
	void Start () {
		currentWayPoint = 0;
		checkForLaps = 0;
		currentLap = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider)
	{
		checkForLaps = checkForLaps + 1;
		// Every trigger the car enters must be named by an integer, because int.Parse throws on
		// any other name.
		currentWayPoint = int.Parse(collider.name);
		
		// A lap counts only when the car reaches waypoint 1 after more than nine trigger entries
		// since the last lap. This keeps the start-line crossing from counting as a lap.
		if(checkForLaps > 9 && currentWayPoint == 1)
		{
			checkForLaps = 0;
			currentLap = currentLap+ 1;
			if(currentLap > 2)
			{
                // AI cars are matched by name fragment to a fixed result name. Their RaceCompleted
                // flag keeps each one from being listed twice.
                if (this.gameObject.name.Contains("02") && (this.gameObject.GetComponent("AIDriverMotor") as AIDriverMotor).RaceCompleted == false)
                {
                    Constants.positionList = Constants.positionList + "David      :   " + string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(Constants.currentTime / 60), Mathf.Floor(Constants.currentTime % 60), Mathf.Floor((Constants.currentTime * 100) % 100)) + "\n";
                    Constants.playerResult.Add("David");
                    (this.gameObject.GetComponent("AIDriverMotor") as AIDriverMotor).RaceCompleted = true;
                }
                else if (this.gameObject.name.Contains("03") && (this.gameObject.GetComponent("AIDriverMotor") as AIDriverMotor).RaceCompleted == false)
                {
                    Constants.positionList = Constants.positionList + "Morkel    :   " + string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(Constants.currentTime / 60), Mathf.Floor(Constants.currentTime % 60), Mathf.Floor((Constants.currentTime * 100) % 100)) + "\n";
                    Constants.playerResult.Add("Morkel");
                    (this.gameObject.GetComponent("AIDriverMotor") as AIDriverMotor).RaceCompleted = true;
                }
                else if (this.gameObject.name.Contains("04") && (this.gameObject.GetComponent("AIDriverMotor") as AIDriverMotor).RaceCompleted == false)
                {
                    Constants.positionList = Constants.positionList + "Jhon        :   " + string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(Constants.currentTime / 60), Mathf.Floor(Constants.currentTime % 60), Mathf.Floor((Constants.currentTime * 100) % 100)) + "\n";
                    Constants.playerResult.Add("Jhon");
                    (this.gameObject.GetComponent("AIDriverMotor") as AIDriverMotor).RaceCompleted = true;
                }
                else if (this.gameObject.name.Contains("Player"))
                {
                    Constants.positionList = Constants.positionList + "You         :   " + string.Format("{0:00}:{1:00}:{2:00}", Mathf.Floor(Constants.currentTime / 60), Mathf.Floor(Constants.currentTime % 60), Mathf.Floor((Constants.currentTime * 100) % 100)) + "\n";
                    // The player's line reads "You", but the game object's own name is what goes
                    // into playerResult.
                    Constants.playerResult.Add(gameObject.name);
                }
                   
			}
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
	
	}
	
}
