// Replacement for the AI driver toolkit's motor: only the finish flag that RaceManagerClient sets.
using UnityEngine;

public class AIDriverMotor : MonoBehaviour
{
    public bool RaceCompleted;
}
