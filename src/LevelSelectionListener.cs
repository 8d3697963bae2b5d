/*
 * Handles level-selection buttons by object name. An unlocked numbered level is stored as the
 * current level, the selection screen is destroyed, a loading prefab is shown and the scene loads
 * asynchronously. Back swaps the selection screen for the main menu.
 */
using UnityEngine;

public class LevelSelectionListener : MonoBehaviour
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
            case "1":
                // Level n is playable when UnlockedLevels + 2 > n. With the default 0, only level
                // 1 opens. With 3, the most LevelManager keeps, all four open.
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 1)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 1);
                    InitializeMission();
                }
                break;

            case "2":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 2)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 2);
                    InitializeMission();
                }
                break;

            case "3":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 3)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 3);
                    InitializeMission();
                }
                break;

            case "4":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 4)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 4);
                    InitializeMission();
                }
                break;

            case "BackButton":
                InitializeMenu();
                break;
        }
    }

    void InitializeMission()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Resources.UnloadUnusedAssets();
        Instantiate(Resources.Load("Menu/Loading"));

        // The stored level number is used as the build index, so level 2 loads build scene 2.
        Application.LoadLevelAsync(PlayerPrefs.GetInt("CurrentLevel", 0));
    }


    void InitializeMenu()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Instantiate(Resources.Load("Menu/MainMenu"));
    }


}
