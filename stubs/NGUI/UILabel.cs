// Stand-in for NGUI's label: it holds the text; NGUI's drawing is not rebuilt.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
