using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image in and out.
/// </summary>
public class FadeInFadeOut : MonoBehaviour {

    public Image whiteScreen;
    public GameObject controller;
	// Use this for initialization
	void Start ()
    {
        whiteScreen.canvasRenderer.SetAlpha(0.0f);
	
	}
	
	// Update is called once per frame
	void Update ()
    {





    }
    public void FadeIn()
    {
        // Duration depends on frame time: at 60 fps, 50 × 0.0167 gives about 0.83 s.
        whiteScreen.CrossFadeAlpha(1.0f,50* Time.deltaTime, false);
    }
    public void FadeOut()
    {
        whiteScreen.CrossFadeAlpha(0.0f, 50*Time.deltaTime, false);
    }
}
