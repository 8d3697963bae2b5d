using UnityEngine;

/// <summary>
/// Receives press messages and copies the pressed state into the static brake flag shared with
/// InputControls.
/// </summary>
public class BrakeController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		
	
	}

	void OnPress (bool press) 
	{
		InputControls.brakePress = press;
	
	}
}
