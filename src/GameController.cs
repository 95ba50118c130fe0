/*
 * Builds a level when the scene starts. It grants a one-time coin bonus, spawns the selected
 * player prefab at the start point for the active mode, sets up challenge-mode targets and timers,
 * instantiates the environment and spawns the selected car. The mode comes from GlobalConstant
 * flags, and the current level index picks entries in the position and meeting-point arrays. The
 * spawned environment is kept in CompleteScene for CullingObject to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public GameObject[] player;
	public Transform[] challageModeposition;
	public Transform[] shootingModeposition;
	public GameObject[] mettingPoint;
	public Transform drivingModeposition;
	public GameObject Canvas;
	public GameObject camera;
	public GameObject AIControl;
	public GameObject Enviornment;
	public GameObject envPos;
	public GameObject[] level;
	public float player_y = 0;
	public GameObject firstPoint;
	public GameObject weaponIcone;
	public GameObject CompleteScene;
    public GameObject TimerPannel;
    public GameObject[] heliCopterModel;
    public GameObject successPoints;

    public GameObject[] allCars;
	public Transform[] carGenPos;

	public GameObject AIflyingCarCasual;
    
    // Use this for initialization
    void Start () {

        GlobalConstant.isHeliPowerShifting = false;
        GlobalConstant.isguide = false;
	
        // The saved flag is written before the coins, so the 500 bonus is paid once per save. With
        // 120 coins on a first run the balance becomes 620.
        if(Data.Instance.GetMoneyReceivedOneTime() == false){
            Data.Instance.SetMoneyReceivedOneTime(true);
           Data.Instance.SetCoins(Data.Instance.GetCoins() + 500);
        }

		Canvas.SetActive (true);

		AIControl.SetActive (true);
         // The mode flags are checked separately, so each flag that is true spawns its own copy of
         // the player.
         if (GlobalConstant.isDrivingMode) {
            // The value from Data.GetPlayer is used as an index into player, so it must be below
            // player.Length.
            Instantiate (player[Data.Instance.GetPlayer()], drivingModeposition.transform.position, Quaternion.Euler (0, player_y, 0));
        }
        if (GlobalConstant.isShootingMode) {
            Instantiate (player[Data.Instance.GetPlayer()], shootingModeposition[GlobalConstant.currentLevel].transform.position, Quaternion.Euler (0, player_y, 0));
        }
        if (GlobalConstant.isChallangesMode)
        {
            firstPoint.SetActive (true);
			GameObject player_ = Instantiate (player[Data.Instance.GetPlayer()], challageModeposition [GlobalConstant.currentLevel].transform.position, Quaternion.Euler (0, player_y, 0));

            mettingPoint [GlobalConstant.currentLevel].SetActive (true);
			// The spawned player's ArrowManager points at this level's meeting point.
			player_.GetComponent<ArrowManager>().target = mettingPoint[GlobalConstant.currentLevel].GetComponent<Transform>();

			// Level 5 runs without the casual flying AI car, and every other challenge level
			// enables it.
			if(GlobalConstant.currentLevel==5)
			{
				AIflyingCarCasual.SetActive(false);
			}
			else
			{
				AIflyingCarCasual.SetActive(true);
			}
            // Levels 3, 5 and 6 get a 120 s limit and level 7 gets 180 s. Other levels show no
            // timer and leave timelevel unchanged.
            if(GlobalConstant.currentLevel==3)
            {
                GlobalConstant.timelevel = 120;
                TimerPannel.SetActive(true);
            }

            if (GlobalConstant.currentLevel == 5)
            {
                GlobalConstant.timelevel = 120;
                TimerPannel.SetActive(true);
            }

            if (GlobalConstant.currentLevel == 6)
            {
                GlobalConstant.timelevel = 120;
                TimerPannel.SetActive(true);
            }

            if (GlobalConstant.currentLevel == 7)
            {
                GlobalConstant.timelevel = 180;
                TimerPannel.SetActive(true);
            }
        }
        
      // CullingObject reads CompleteScene after its own delay, in order to hide the scene's
      // renderers.
      CompleteScene=  Instantiate(Enviornment,envPos.transform.position,envPos.transform.rotation);

        camera.SetActive(true);
        weaponIcone.SetActive(true);
        if (GlobalConstant.isDrivingMode)
        {
            // carGenPos is indexed by currentLevel in every mode, so it needs an entry for each
            // level played.
            Instantiate(allCars[GlobalConstant.selectCarIndex], carGenPos[GlobalConstant.currentLevel].transform.position, Quaternion.identity);
        }
        else
        {
            Instantiate(allCars[GlobalConstant.selectCarIndex], carGenPos[GlobalConstant.currentLevel].transform.position, Quaternion.identity);
        }
	}
}
