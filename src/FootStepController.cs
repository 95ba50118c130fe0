using UnityEngine;

/// <summary>
/// Tracks whether the feet are inside a water trigger.
/// </summary>
public class FootStepController : MonoBehaviour
{
    int waterCount;

	void Start()
    {
		GlobalConstant.isWalkOnWater=false;
    }

    void OnTriggerEnter(Collider other)
    {
        // The flag stays set until the feet have left every water trigger they entered.
        if(other.gameObject.tag=="water")
        {
            waterCount++; GlobalConstant.isWalkOnWater=true;
        }

    }
     void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag=="water")
        {
            waterCount--; GlobalConstant.isWalkOnWater=waterCount>0;
        }
        
    }
}
