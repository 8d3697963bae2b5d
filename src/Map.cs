/*
 * Draws a minimap through the immediate-mode GUI whenever Constants.showMap is set. It shows the
 * map texture at a fixed spot and a 15-pixel marker for each of four cars, placed by converting
 * the car's world x and z into screen coordinates. Update separately swings a value up and down
 * each frame.
 */
using UnityEngine;


/// <summary>
/// Update and OnGUI also run in the editor, not only in play mode.
/// </summary>
[ExecuteInEditMode]
public class Map : MonoBehaviour
{
    public Texture mapTexture;
    public Texture[] pointerTextures;
    public Transform[] Cars;

    private float animationFactor;
    private bool animationStatus;


    void Start()
    {
        animationFactor = 0;
        animationStatus = true;
    }

    void Update()
    {
        if (animationStatus)
        {
            // The value moves by 0.2 per frame rather than per second. Rising from 0 past 4 takes
            // about 21 frames before it turns, so the speed follows frame rate.
            animationFactor = animationFactor + 0.2f;

            if (animationFactor > 4)
            {
                animationStatus = false;
            }


        }
        else
        {
            animationFactor = animationFactor - 0.2f;

            if (animationFactor < 0)
            {
                animationStatus = true;
            }


        }
    }

    void OnGUI()
    {
        if (Constants.showMap)
            ShowMap();
    }

    void ShowMap()
    {
        GUI.DrawTexture(new Rect(10, 100, mapTexture.width, mapTexture.height), mapTexture);

        // World x is offset and divided by about 1.75. World z is flipped, because screen y grows
        // downward, then scaled and shifted. A car at z 455.7 lands at screen y 88.5.
        GUI.DrawTexture(new Rect((20 + Cars[0].position.x) / 1.751724f,
                                 (455.7f - Cars[0].position.z) / 1.8228f + 88.5f,
                                 15, 15),
                                 pointerTextures[0]);

        GUI.DrawTexture(new Rect((10 + Cars[1].position.x) / 1.751724f - 2.5f,
                                 (455.77f - Cars[1].position.z) / 1.8228f + 88.5f,
                                 15, 15),
                                 pointerTextures[1]);

        GUI.DrawTexture(new Rect((10 + Cars[2].position.x) / 1.751724f - 2.5f,
                                 (455.7f - Cars[2].position.z) / 1.8228f + 88.5f,
                                 15, 15),
                                 pointerTextures[2]);

        GUI.DrawTexture(new Rect((10 + Cars[3].position.x) / 1.751724f - 2.5f,
                                 (455.7f - Cars[3].position.z) / 1.8228f + 88.5f,
                                 15, 15),
                                 pointerTextures[3]);
    }
}
