using UnityEngine;

/// <summary>
/// Tracks whether the feet are inside a water trigger.
/// </summary>
public class FootStepController : MonoBehaviour
{
	void Start()
    {
		GlobalConstant.isWalkOnWater=false;
    }

    void OnTriggerEnter(Collider other)
    {
        // Leaving the water clears the flag, so overlapping water triggers can clear it early.
        if(other.gameObject.tag=="water")
        {
            GlobalConstant.isWalkOnWater=true;
        }

    }
     void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag=="water")
        {
            GlobalConstant.isWalkOnWater=false;
        }
        
    }
}
