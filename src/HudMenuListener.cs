/*
 * Handles taps on HUD buttons by the clicked object's name. The pause button acts only while a
 * race runs unpaused. The camera button asks the main camera to switch view.
 */
using UnityEngine;

public class HudMenuListener : MonoBehaviour
{

    // Use this for initialization

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void OnClick()
    {
        switch (gameObject.name)
        {
            case "PauseButton":
                if (!Constants.isGamePause && Constants.raceStatus)
                {
                    PauseGame();
                }
                break;

            case "CameraButton":
                GameObject.FindGameObjectWithTag("MainCamera").gameObject.SendMessage("ChangeCamera");
                break;
        }
    }

    void PauseGame()
    {
        Constants.isGamePause = true;
        // A time scale of zero stops scaled time and physics until something sets it back.
        Time.timeScale = 0;
        Instantiate(Resources.Load("Menu/PauseMenu"));
    }
}
