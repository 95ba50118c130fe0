using UnityEngine;

/// <summary>
/// Whether a full-screen ad is showing.
/// </summary>
public class AppController : MonoBehaviour
{
    public static bool adShowing;
}
