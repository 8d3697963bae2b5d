using UnityEngine;

public class ShowPositions : MonoBehaviour {


    public UILabel positionList;

	// Use this for initialization
	void Start () {
            // The text is read once, when the results menu is created.
            positionList.text = Constants.positionList;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
