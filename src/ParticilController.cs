/*
 * Shows the left and right fire particles two seconds after GameControl.FlyinControlOn turns on,
 * and hides them as soon as it turns off.
 */
using UnityEngine;

public class ParticilController : MonoBehaviour
{

    public GameObject fireparticleLeft, fireparticlRight;
    public Animator animator;
    bool isActive;
     
    void ActiveObject()
    {
        
        if(GameControl.FlyinControlOn)
        {
             
            fireparticleLeft.SetActive(true);
            fireparticlRight.SetActive(true);
        }
        
    }
    // Update is called once per frame
    void Update()
    {
        if (!GameControl.FlyinControlOn && isActive)
        {
            // Cancelling the pending call means that turning off within those two seconds keeps
            // the particles from ever appearing.
            isActive = false; CancelInvoke("ActiveObject");
            fireparticleLeft.SetActive(false);
            fireparticlRight.SetActive(false);
        }
        if (GameControl.FlyinControlOn &&!isActive)
        {
           
            // isActive makes this schedule only one call per switch-on.
            isActive = true; Invoke("ActiveObject", 2f);
            
        }
        
        
    }
}
