/*
 * Handles clicks on pause, level-end, info and rate-us buttons, choosing the action from the
 * GameObject's own name. Each scene-changing action resets shared Constants flags and
 * Time.timeScale, destroys the open menu, releases unused assets, shows a loading prefab and
 * starts loading a scene by build index. Restart, Menu and Next first ask the AdsManager-tagged
 * object for an interstitial on Android. Level progress is kept in PlayerPrefs under CurrentLevel
 * and UnlockedLevels.
 */
using UnityEngine;
using Tapjoy;
using System.Linq;

public class SubMenuListener : MonoBehaviour
{
    private void Start()
    {
        // While Constants.unlockLevelStatus is false, any button whose name contains NextButton
        // hides itself at start, so the next-level action cannot be clicked.
        if (!Constants.unlockLevelStatus)
        {
            if (gameObject.name.Contains("NextButton"))
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {

    }

    /// <summary>
    /// Names not listed do nothing; matching here is exact, unlike the Contains check in Start.
    /// </summary>
    private void OnClick()
    {
        switch (gameObject.name)
        {
            case "ResumeButton":
                Constants.isGamePause = false;
                // Setting timeScale back to 1 lets scaled time run again.
                Time.timeScale = 1;
                Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
                Resources.UnloadUnusedAssets();
                break;
            case "RestartButton":
                ShowAds();
                RestartGame();
                break;
            case "MenuButton":
                ShowAds();
                InitializeMainMenu();
                break;
            case "NextButton":
                ShowAds();
                LoadNextLevel();
                break;
            case "CloseButton":
                CloseInfo();
                break;
            case "LikeButton":
                Like();
                break;
            case "DisLikeButton":
                DisLike();
                break;
        }
    }

    private void Like()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.carparking&hl=en");
        // Like and DisLike store the same value, so RateUsStatus does not tell the two answers
        // apart.
        PlayerPrefs.SetInt("RateUsStatus", 10);

        Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
    }

    private void DisLike()
    {
        PlayerPrefs.SetInt("RateUsStatus", 10);
        Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
    }

    private void CloseInfo()
    {
        // Destroys this button's parent object, then restores timeScale and stores 2 under
        // InfoStatus.
        Destroy(transform.parent.gameObject);
        Time.timeScale = 1;
        PlayerPrefs.SetInt("InfoStatus", 2);
    }

    private void RestartGame()
    {
        Constants.showMap = false;
        Constants.isGamePause = false;
        Time.timeScale = 1;
        // Only the first menu found is destroyed, checked in the order PauseMenu,
        // LevelCompleteMenu, GameOverMenu.
        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);

        Resources.UnloadUnusedAssets();
        Instantiate(Resources.Load("Menu/Loading"));
        // CurrentLevel is used directly as the build index, defaulting to 0 when unset.
        Application.LoadLevelAsync(PlayerPrefs.GetInt("CurrentLevel", 0));
    }

    private void InitializeMainMenu()
    {
        Constants.showMap = false;
        Constants.isGamePause = false;
        Time.timeScale = 1;
        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);

        Resources.UnloadUnusedAssets();
        Instantiate(Resources.Load("Menu/Loading"));
        // Always loads build index 0, whereas restart reloads CurrentLevel.
        Application.LoadLevelAsync(0);
    }

    private void LoadNextLevel()
    {
        Time.timeScale = 1;
        Constants.showMap = false;

        if (GameObject.FindGameObjectWithTag("PauseMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("LevelCompleteMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
        else if (GameObject.FindGameObjectWithTag("GameOverMenu") != null)
            Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);

        Resources.UnloadUnusedAssets();

        // UnlockedLevels grows only when the level just won was the newest one open, not on a replay.
        if (PlayerPrefs.GetInt("CurrentLevel", 0) > PlayerPrefs.GetInt("UnlockedLevels", 0))
            PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 0) + 1);
        // With CurrentLevel 4 and UnlockedLevels 3, UnlockedLevels becomes 4, CurrentLevel becomes
        // 5 and then wraps to 1 below.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 0) + 1);

        // Past 4 the level wraps to 1, not 0, so build index 0 is skipped.
        if (PlayerPrefs.GetInt("CurrentLevel", 0) > 4)
            PlayerPrefs.SetInt("CurrentLevel", 1);

        Instantiate(Resources.Load("Menu/Loading"));
        Application.LoadLevelAsync(PlayerPrefs.GetInt("CurrentLevel", 0));
    }

    private void ShowAds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On other platforms no ad is requested.
            GameObject.FindGameObjectWithTag("AdsManager").SendMessage("ShowInterstitial");
        }
    }
}
