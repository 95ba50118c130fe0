/*
 * Counts down from GlobalConstant.timelevel each frame and shows mm:ss; when time runs out it sets
 * the shared game-over flag and shows the game-over object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCountDown : MonoBehaviour {

   
    public Text timetext;
    public GameObject gameOver;
    float totalTime=120;
    

    // Use this for initialization
    void Start () {
        totalTime = GlobalConstant.timelevel;

    }

    // Update is called once per frame
    void Update () {

        totalTime -= Time.deltaTime;

        if(totalTime<=0)
        {
            GlobalConstant.isGameOver = true;
            gameOver.SetActive(true);
            return;
        }
        UpdateLevelTimer(totalTime);

        }

    public void UpdateLevelTimer(float totalSeconds)
    {
        
        if(GlobalConstant.isGameOver==false)
        {
        int minutes = Mathf.FloorToInt(totalSeconds / 60f);
        // Seconds are rounded, so 59.6 remaining gives 0 minutes and 60 seconds, which the check
        // below shows as 01:00.
        int seconds = Mathf.RoundToInt(totalSeconds % 60f);

        string formatedSeconds = seconds.ToString();

        if (seconds == 60)
        {
            seconds = 0;
            minutes += 1;
        }

        

        timetext.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }

        
    }
}
