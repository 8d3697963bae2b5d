/*
 * Shows a countdown of digit images, swapping them once a second from level load and shrinking the
 * visible one every frame. When the fourth image is destroyed, it destroys itself and sends
 * StartRace to the object tagged RaceManager. Start hides every image except the first.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {

	public GameObject[] imagesArray;
	private int currentDigit;
	private float refTime;

	void Start () 
	{
		refTime = Time.timeSinceLevelLoad + 1;
		for (int i=1;i<imagesArray.Length;i++)
				imagesArray[i].gameObject.SetActive(false);
			
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		AnimateDigits();
		if(Time.timeSinceLevelLoad >refTime)
		{
			refTime = Time.timeSinceLevelLoad + 1;
			Destroy(imagesArray[currentDigit].gameObject);
			currentDigit++;
			// Digits 0 through 3 are shown, so imagesArray needs at least four entries.
			if(currentDigit>3)
			{
				Destroy(gameObject);
				GameObject.FindGameObjectWithTag("RaceManager").gameObject.SendMessage("StartRace");
				
			
			}
			else
				imagesArray[currentDigit].gameObject.SetActive(true);

			
		}
		
		
	}
	
	void AnimateDigits()
	{
		// Each frame takes 0.5 off x and 1 off y, with z held at 1.
		imagesArray[currentDigit].transform.localScale =new Vector3(imagesArray[currentDigit].transform.localScale.x - 0.5f , imagesArray[currentDigit].transform.localScale.y - 1 , 1);
		
	}
	

}
