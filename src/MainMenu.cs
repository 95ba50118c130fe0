/*
 * Runs the main menu. Start keeps the screen awake and plays the menu music. Update copies the
 * sound slider into the global listener volume every frame. BtnClick switches panels, quality
 * levels and purchases by the string name each UI button passes. Starting a new game goes through
 * a confirmation panel, whose yes branch deletes the saved data before opening character
 * selection.
 */
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    public GameObject mainMenu;

    public GameObject settingPannel;

    public Slider soundBar;

    public GameObject loadingScreen;
    public GameObject selectionPannel;
    public GameObject lostDataPannel;
    SoundManger soundManager;
    int qualityLevel;

    public Image loadingbar;


    public ObjectSelection selection;
    MyIAPManager inAppScript;

    public Text systemMemory;

    public ScreenManager screenManger;

    // Start is called before the first frame update
    void Start()
    {
        qualityLevel = QualitySettings.GetQualityLevel();
        soundManager = FindObjectOfType<SoundManger>();
        inAppScript = GameObject.Find("MyIAPManager").GetComponent<MyIAPManager>();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        soundManager.MainMenuSound();
    }

    // Update is called once per frame
    void Update()
    {
        qualityLevel = QualitySettings.GetQualityLevel();
        // This is applied every frame, so moving the slider changes all audio at once. Nothing
        // here saves the value.
        AudioListener.volume = soundBar.value;

    }

    /// <summary>
    /// Names that match no case do nothing.
    /// </summary>
    public void BtnClick(string name)
    {
        switch (name)
        {
            case "btnPlay":
                // btnPlay only asks for confirmation; btnYes or btnNo closes this panel again.
                lostDataPannel.SetActive(true);
                soundManager.BtnClickSound();
                break;

            case "btnSetting":
                mainMenu.SetActive(false);
                settingPannel.SetActive(true);
                soundManager.BtnClickSound();
                break;

            case "LowQuality":
                // Levels 0, 1 and 2 follow the order of the project's quality list. The true
                // argument also applies expensive changes such as anti-aliasing.
                QualitySettings.SetQualityLevel(0, true);
                soundManager.BtnClickSound();
                break;

            case "MidQuality":
                QualitySettings.SetQualityLevel(1, true);
                soundManager.BtnClickSound();
                break;

            case "HighQuality":
                QualitySettings.SetQualityLevel(2, true);
                soundManager.BtnClickSound();
                break;

            // Continues with the existing save, unlike btnYes, and moves the menu camera back to
            // the first character.
            case "PlayPrevious":
                selectionPannel.SetActive(true);
                mainMenu.SetActive(false);
                soundManager.BtnClickSound();
                selection.ResetCameraPos();
                break;

            case "btnYes":
                Data.Instance.DeleteData();
                selectionPannel.SetActive(true);
                mainMenu.SetActive(false);
                selection.ResetCameraPos();
                lostDataPannel.SetActive(false);
                soundManager.BtnClickSound();
                break;


            case "btnNo":
                lostDataPannel.SetActive(false);
                soundManager.BtnClickSound();
                break;

            case "btnBackSetting":
                settingPannel.SetActive(false);
                mainMenu.SetActive(true);
                selectionPannel.SetActive(false);
                soundManager.BtnClickSound();
                break;

            // Starts a store purchase of product entry 6. The purchase and store-link branches
            // play no click sound.
            case "RemoveAds":
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[6].purchaseID, 0);

                break;

            case "btnRateUs":
                // Opens the store page built from this app's own package identifier.
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                break;

            case "btnMoreGame":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;
            case "BtnUnlockAll":
                inAppScript.BuyProductID(MyIAPManager.purchaseIDController[5].purchaseID, 0);

                break;



        }
    }
}
