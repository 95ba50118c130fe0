/*
 * Handles the mode panel. Driving and shooting each set their own GlobalConstant flag, clear the
 * other two and load the loading scene. The challenge mode sets its flag and swaps to the
 * challenge panel without leaving the scene. The back button returns to vehicle selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ModeSelection : MonoBehaviour
{
    public GameObject challangePannel;
    public GameObject characterSelection;
    public GameObject modeSelection;
    SoundManger soundManager;
    public GameObject vehicleSelection;
    // Start is called before the first frame update
    void Start()
    {
        soundManager = FindObjectOfType<SoundManger>();
    }

    /// <summary>
    /// After any matching case, exactly one of the three mode flags is true. An unknown name leaves
    /// all three unchanged.
    /// </summary>
    public void ModeBtnClick(string modeName)
    {
        switch (modeName)
        {
            case "DrivingMode":
                GlobalConstant.isDrivingMode = true;
                GlobalConstant.isShootingMode = false;
                GlobalConstant.isChallangesMode = false;
                // The flags are static, so they are still set when the next scene reads them.
                Application.LoadLevelAsync("LoadingScene");
                soundManager.BtnClickSound();
                break;
            case "ShootingMode":
                GlobalConstant.isDrivingMode = false;
                GlobalConstant.isShootingMode = true;
                GlobalConstant.isChallangesMode = false;
                Application.LoadLevelAsync("LoadingScene");
                soundManager.BtnClickSound();
                break;
            case "Challange":
                GlobalConstant.isDrivingMode = false;
                GlobalConstant.isShootingMode = false;
                GlobalConstant.isChallangesMode = true;
		        modeSelection.SetActive(false);
		        challangePannel.SetActive(true);
                soundManager.BtnClickSound();
                break;
        }
    }

    public void BtnClick(string name)
    {
        switch (name)
        {
            case "btnBack":
                vehicleSelection.SetActive(true);
                modeSelection.SetActive(false);
                soundManager.BtnClickSound();
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
