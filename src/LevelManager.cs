/*
 * Hides level lock overlays at startup after clamping the saved unlock count to at most 3.
 */
using UnityEngine;



public class LevelManager : MonoBehaviour
{


    public GameObject[] lockArray;


    void Start()
    {

        if (PlayerPrefs.GetInt("UnlockedLevels", 0) > 3)
        {
            PlayerPrefs.SetInt("UnlockedLevels", 3);
        }

        // The bound is inclusive, so a count of 2 hides locks 0, 1 and 2 and needs that many
        // entries.
        for (int i = 0; i <= PlayerPrefs.GetInt("UnlockedLevels", 0); i++)
        {
            lockArray[i].SetActive(false);
        }

    }
    void Update()
    {
        
    }

}
