// Stand-in for the Control Freak touch controls asset: CFInput reads the buttons and axes that the
// host set for the coming frame; TouchController holds its touch zones. Called members only.
using System.Collections.Generic;
using UnityEngine;

public static class CFInput
{
    internal static readonly HashSet<string> buttons = new HashSet<string>();
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
}

[System.Serializable]
public class TouchZone
{
    public bool disableGui = true;
    public bool enableGetButton;
}

public class TouchController : MonoBehaviour
{
    public TouchZone[] touchZones;
}
