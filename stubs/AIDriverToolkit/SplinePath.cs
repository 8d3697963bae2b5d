// Replacement for the AI driver toolkit's SplinePath: smooths the path points into a Catmull-Rom sequence.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SplinePath : MonoBehaviour
{
    public List<Transform> path = new List<Transform>();
    public List<Vector3> sequence = new List<Vector3>();
    public int steps = 3;
    public bool loop;

    protected virtual void Awake()
    {
        FillSequence();
    }

    public void FillSequence()
    {
        sequence.Clear();
        int segments = loop ? path.Count : path.Count - 1;
        for (int i = 0; i < segments; i++)
            for (int step = 0; step <= steps; step++)
                sequence.Add(Point(i, step / (steps + 1f)));
        if (path.Count > 0)
            sequence.Add(path[loop ? 0 : path.Count - 1].position);
    }

    Vector3 Point(int i, float t)
    {
        Vector3 a = At(i - 1), b = At(i), c = At(i + 1), d = At(i + 2);
        return (b * 2 + (c - a) * t + (a * 2 - b * 5 + c * 4 - d) * (t * t) + (b * 3 - a - c * 3 + d) * (t * t * t)) * 0.5f;
    }

    Vector3 At(int i) => path[loop ? (i + path.Count) % path.Count : Math.Clamp(i, 0, path.Count - 1)].position;

    public void DrawGizmos()
    {
        for (int i = 1; i < sequence.Count; i++)
            Gizmos.DrawLine(sequence[i - 1], sequence[i]);
    }
}
