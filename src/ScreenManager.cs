using UnityEngine;

/// <summary>
/// The main menu's screen manager; it holds nothing the scripts read.
/// </summary>
public class ScreenManager : MonoBehaviour
{
}
