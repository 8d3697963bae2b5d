/*
 * Turns keyboard axes or, on Android, touches on the screen's left and right halves into throttle
 * and steering values held in static fields. Start builds the touch areas and finds the
 * brake-light objects by tag, Update picks one input path each frame, and LateUpdate recentres
 * touch steering and turns the lights off when the brake is not held.
 */
using UnityEngine;

public class InputControls : MonoBehaviour
{
	public static float forwardInput, reverseInput, steeringInput, brakeInput, soundVariation;
	public Transform accelerator ,brake ,gear;

	Transform leftBrake , rightBrake ;
	GameObject player ;
	Rect rightRect, leftRect;

	public static float gearInput = 1f;
	public static bool brakePress;

	bool rightPress, leftPress;
	bool isMobile;

	void Start()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			isMobile = true;
		}
		else
		{
			isMobile = false;
		}
		// Static values outlive the component, so each new instance resets them.
		brakeInput = 0f;
		gearInput = 1f;
		brakePress = false;
		soundVariation = 0f;

		// Both halves span 23% to 78% of the screen height, so touches above or below that band
		// are ignored.
		rightRect = new Rect(Screen.width * 0.5f ,Screen.height*0.23f,Screen.width*0.5f,Screen.height*0.55f); 
		leftRect = new Rect(0,Screen.height*0.23f,Screen.width*0.5f,Screen.height*0.55f);
		player = GameObject.FindGameObjectWithTag ("Player").gameObject;
		leftBrake = GameObject.FindGameObjectWithTag ("LeftLight").transform;
		rightBrake = GameObject.FindGameObjectWithTag ("RightLight").transform;
	}
	void Update ()
	{
		if(isMobile)
		{
			ForMobileInput ();
		}

		else
		{
			ForComputerInput ();
		}
	}

	void ForComputerInput ()
	{		
		forwardInput = Input.GetAxis ("Vertical");
		steeringInput = Input.GetAxis ("Horizontal");
	}

	void ForMobileInput()
	{
		rightPress = false;
		leftPress = false;

		if(brakePress == false)
		{
			// At 3 units a second, throttle climbs from 0 to 1 in about a third of a second, while
			// braking falls toward -1 at 5.
			forwardInput = Mathf.MoveTowards(forwardInput, 1 ,3f*Time.deltaTime);
			leftBrake.light.enabled = false;
			rightBrake.light.enabled = false;
		}
		else
		{
			forwardInput = Mathf.MoveTowards(forwardInput, -1, 5f*Time.deltaTime);
			leftBrake.light.enabled = true;
			rightBrake.light.enabled = true;
		}		

		for (int t=0; t < Input.touchCount;t++)
		{
			Touch myTouch = Input.GetTouch(t);

			if (rightRect.Contains(myTouch.position))
			{
				steeringInput = Mathf.MoveTowards(steeringInput,1 ,3f*Time.deltaTime);
				rightPress=true;
			}
			
			// Fingers on both halves push steering both ways in the same frame, so they roughly
			// cancel.
			if (leftRect.Contains(myTouch.position))
			{
				steeringInput = Mathf.MoveTowards(steeringInput,-1,3f*Time.deltaTime);
				leftPress=true;
			}
		}
	}

	/// <summary>
	/// Runs after every Update, so on a touch screen a release on either half recentres steering in
	/// the same frame; the keyboard's axis is left as Update read it.
	/// </summary>
	void LateUpdate()
	{
		if(isMobile && rightPress == false && leftPress == false)
		{
			// At 200 units a second, steering reaches 0 within one frame at normal frame rates.
			steeringInput = Mathf.MoveTowards(steeringInput, 0 ,200f*Time.deltaTime);
		}

		if(brakePress == false)
		{
			leftBrake.light.enabled = false;
			rightBrake.light.enabled = false;
		}
	}
}
