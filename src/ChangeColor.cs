using UnityEngine;

/// <summary>
/// Moves the shared material's colour back and forth between two colours; the slots copy it.
/// </summary>
public class ChangeColor : MonoBehaviour
{
    public Material yourGradientMaterial;
    public Color startColor = new Color(1f, 1f, 1f);
    public Color endColor = new Color(1f, 0.8f, 0.2f);

    void Update()
    {
        yourGradientMaterial.color = Color.Lerp(startColor, endColor, Mathf.PingPong(Time.time, 1f));
    }
}
