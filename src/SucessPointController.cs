/*
 * Watches the shared kill counter and, the first time it reaches targetKill, activates the success
 * point for the current level and points the player's arrow at it; runOnce keeps this to a single
 * run.
 */
using UnityEngine;

public class SucessPointController : MonoBehaviour {

   
    public GameObject[] successPoint;
    private ArrowManager playerArrow;
    bool runOnce;

    // Use this for initialization
    void Start () {
        GlobalConstant.totalKill = 0;
    }
	


	// Update is called once per frame
	void Update () {
		if(GlobalConstant.totalKill>=GlobalConstant.targetKill && !runOnce)
        {
            runOnce = true;
            if (successPoint != null)
            {
                successPoint[GlobalConstant.currentLevel].SetActive(true);
                
            }
            playerArrow = FindObjectOfType<ArrowManager>();
            playerArrow.arrow.SetActive(true);
            playerArrow.target = successPoint[GlobalConstant.currentLevel].transform;
        }
	}
}
