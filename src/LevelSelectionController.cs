/*
 * Drives the challenge-selection panel. On Start, each level button is locked or unlocked
 * depending on whether its index is in the saved unlock list. A level click shows that level's
 * objective and stores the level in GlobalConstant.currentLevel. The start button then reads that
 * level to set the kill target before loading the loading scene. Unlocking everything saves all
 * ten level indices and refreshes the buttons the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;


public class LevelSelectionController : MonoBehaviour
{
    public Button[] levelButtons;
    public GameObject[] locksImg;
    int unlocklevel, currentlevel;
    public GameObject modeSelection;
    public GameObject challangeSelection;
    public Text missionObjectiveText;
    public GameObject StartButton;
    public GameObject LockMissionImage;
    /// <summary>
    /// Holds every level index from 0 to 9. UnlockAllLevel saves this whole array as the unlock
    /// list.
    /// </summary>
    int[] totalLevel = new int[] { 0,1,2,3,4,5,6,7,8,9,};
    public int[] unlockMissionList;
    string[] missionObjective = new string[]
    {
        "Challange# 1 \nTake money back from you’r friend ",
        "Case#2\n Purchase some weapon and kill gangster boss on building roof ",
        "Case#3\n Save your friend from gangster\n",
        "Case#4\n Destroy a gangster cargo airplane , you have 2 minute to do this ",
        "Case#5\n Recover your weapon truck from gangster ",
        "Case#6\n Destroy Robot flying car ",
        "Case#7\n Dispose bomb plant on three place in city ,you have 3 minute to do this ",
        "Case#8\n Destroy drugs supplier car from city , you have 3 minute to do this \n"
    };
    public GameObject InAppButton;
    MyIAPManager inAppScript;
    /// <summary>
    /// Kill targets indexed by level number, read by btnStart.
    /// </summary>
    public int[] targetKill;
    SoundManger soundManager;

    // Start is called before the first frame update
    private void Start()
    {
        missionObjectiveText.text = missionObjective[0];
        UnlockLevel();
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();
        soundManager = FindObjectOfType<SoundManger>();
    }

    public void InAppUnlockAllMissionBtn()
    {
        inAppScript.BuyProductID(MyIAPManager.purchaseIDController[4].purchaseID, 0);
        soundManager.BtnClickSound();
    }
    /// <summary>
    /// Button i is unlocked only when the number i itself appears somewhere in the saved list,
    /// whatever its position. A list of {0, 2} opens buttons 0 and 2 and locks button 1.
    /// </summary>
    void UnlockLevel()
    {
        unlockMissionList = Data.Instance.GetUnlockMissionList();

        for (int i = 0; i < levelButtons.Length; i++)
        {
          int index=  Array.IndexOf(unlockMissionList,i);
            if (index==-1)
            {
                levelButtons[i].interactable = false;
                locksImg[i].SetActive(true);
            }
            else
            {
                levelButtons[i].interactable = true;
                locksImg[i].SetActive(false);
            }
        }
    }

    public void UnlockAllLevel()
    {
        Data.Instance.SetUnlockMissionList(totalLevel);
        unlockMissionList = Data.Instance.GetUnlockMissionList();
        // With all ten indices saved, this holds for up to ten buttons. The buy button and lock
        // image then hide and the start button shows.
        if (unlockMissionList.Length >= levelButtons.Length)
        {
            InAppButton.SetActive(false);
            LockMissionImage.SetActive(false);
            StartButton.SetActive(true);
        }else
        {
            InAppButton.SetActive(true);
        }
        for (int i = 0; i < levelButtons.Length; i++)
        {
            int index = Array.IndexOf(unlockMissionList, i);
            if (index == -1)
            {
                levelButtons[i].interactable = false;
                locksImg[i].SetActive(true);
            }
            else
            {
                levelButtons[i].interactable = true;
                locksImg[i].SetActive(false);
            }
        }

        soundManager.BtnClickSound();
    }

    /// <summary>
    /// levelnum is used both as an index into the objective strings and as the level number looked
    /// up in the unlock list.
    /// </summary>
    public void levelBtnClick(int levelnum)
    {
        missionObjectiveText.text = missionObjective[levelnum];
        // This must run before btnStart, which picks the kill target from this value.
        GlobalConstant.currentLevel = levelnum;
        unlockMissionList = Data.Instance.GetUnlockMissionList();
        int index = Array.IndexOf(unlockMissionList, levelnum);
        if (index==-1)
        {
            StartButton.SetActive(false);
            LockMissionImage.SetActive(true);
            InAppButton.SetActive(true);
        }else
        {
            StartButton.SetActive(true);
            LockMissionImage.SetActive(false);
            InAppButton.SetActive(false);
        }

        soundManager.BtnClickSound();
    }

    /// <summary>
    /// GlobalConstant fields are static, so the chosen level and kill target are still set after
    /// the scene change.
    /// </summary>
    public void btnStart()
    {


        GlobalConstant.targetKill = targetKill[GlobalConstant.currentLevel];
        Application.LoadLevelAsync("LoadingScene");
        soundManager.BtnClickSound();
    }

    /// <summary>
    /// Returns to the mode-selection panel and hides both this panel and the challenge panel.
    /// </summary>
    public void BtnBack()
    {
        soundManager.BtnClickSound();
        modeSelection.SetActive(true);
        challangeSelection.SetActive(false);
        this.gameObject.SetActive(false);
    }


}
