using UnityEngine;

/// <summary>The uGUI text effect that colours a text from topColor at the top to bottomColor at the bottom.</summary>
public class Gradient : MonoBehaviour
{
    public Color topColor = Color.white;
    public Color bottomColor = Color.black;
}
