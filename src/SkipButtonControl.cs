/*
 * Offers a skip button only after the first run; pressing it pauses the timeline and shows a
 * loading bar that Update fills before loading the gameplay scene and marking the first run as
 * done.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkipButtonControl : MonoBehaviour {

	public GameObject skipButton;
    private bool isLoading;
    public Image loagingBar;
    public GameObject loadingPannel;

    public UnityEngine.Playables.PlayableDirector timeline;

    // Use this for initialization
    void Start () {
        if(Data.Instance.GetFirestTimeRun()!=0)
        {
            skipButton.SetActive(true);
        }
        else
        {
            skipButton.SetActive(false);
        }
	}

    public void LoadScene()
    {
        skipButton.SetActive(false);
        loadingPannel.SetActive(true);
        isLoading = true;
        timeline.Pause();
    }

    void Update()
    {
        if (isLoading == true)
        {
            // Filled by 0.01 per frame, the bar passes 0.8 after roughly 80 frames, so the wait
            // depends on frame rate.
            loagingBar.fillAmount += 0.01f;
            if (loagingBar.fillAmount >= 0.8f)
            {
                isLoading = false;
                Application.LoadLevel("GamePlay");
                Data.Instance.SetFirstTimeRun(1);
            }
        }
    }
}
