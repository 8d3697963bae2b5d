using UnityEngine;

/// <summary>
/// Sits on the main camera and receives ChangeCamera from the HUD's CameraButton.
/// </summary>
public class CameraController : MonoBehaviour
{
    public Transform[] views;
    private int currentView;

    void ChangeCamera()
    {
        currentView = (currentView + 1) % views.Length;
        transform.position = views[currentView].position;
    }
}
