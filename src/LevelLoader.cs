/*
 * Pauses the timeline on enable. LoadScene shows the loading panel, hides the skip button and lets
 * Update add 0.01 to the bar every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Playables;

public class LevelLoader : MonoBehaviour
{

    bool isLoading;
    public Image loagingBar;
    public GameObject loadingPannel;
    public PlayableDirector timeline;
    public GameObject SkipButton;

    private void OnEnable()
    {
        timeline.Pause();
    }
    public void LoadScene()
    {
        loadingPannel.SetActive(true);
        isLoading = true;
        SkipButton.SetActive(false);
    }

    private void Update()
    {
        if (isLoading)
        {
            // Starting from an empty bar, this passes 0.8 after about 80 frames. Loading then
            // stops and the GamePlay scene opens.
            loagingBar.fillAmount = loagingBar.fillAmount+0.01f;

            if(loagingBar.fillAmount>=0.8f)
            {
                isLoading = false;
                Application.LoadLevel("GamePlay");
                Data.Instance.SetFirstTimeRun(1);
            }
        }
    }
}
