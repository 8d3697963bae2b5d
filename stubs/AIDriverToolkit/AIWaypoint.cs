// Replacement for the AI driver toolkit's waypoint: the speed and trigger setting a car reads at it.
using UnityEngine;

public class AIWaypoint : MonoBehaviour
{
    public float speed;
    public bool useTrigger;
}
