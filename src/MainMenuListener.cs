/*
 * Handles main menu buttons by object name. Play replaces the main menu with the level-selection
 * prefab. The other two buttons open store pages through market URLs.
 */
using UnityEngine;


public class MainMenuListener : MonoBehaviour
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
            case "PlayButton":
                Destroy(GameObject.FindGameObjectWithTag("MainMenu").gameObject);
                Instantiate(Resources.Load("Menu/LevelSelection"));
                break;

            case "RateUsButton":
                Application.OpenURL("market://details?id=com.miberio.offroad.circuit.racing");
                break;

            case "MoreAppsButton":
                Application.OpenURL("market://search?q=pub:US+Games");
                break;
        }
    }
}
