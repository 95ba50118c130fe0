/*
 * Sets up the car stands when the scene starts, using the stored list of purchased car indices.
 * Each slot i in the parallel arrays triggerHandler, stand and ParticleBuy is shown either as
 * owned or as for sale, so stand and ParticleBuy need at least as many entries as triggerHandler.
 * Four seconds later every object in AllCars is switched on. ShowBuyPoint re-reads the list so
 * that the slots change once a purchase has been stored.
 */
using System;
using UnityEngine;


public class CarActivationController : MonoBehaviour {
    public GameObject[] triggerHandler;
    public GameObject[] ParticleBuy;
    public int[] purchasedCarList ;
    public GameObject[] stand;
    public GameObject[] AllCars;

    

    void Start() {
        purchasedCarList = Data.Instance.GetPurchaseCarList();
        if (GlobalConstant.isDrivingMode == false) {
            for (int i = 0; i < triggerHandler.Length; i++) {
                // Array.IndexOf returns -1 when i is absent. With a stored list of {0, 2} and
                // three slots, slot 1 gets its stand and buy particles and no trigger, while slots
                // 0 and 2 get the reverse.
                int index = Array.IndexOf(purchasedCarList, i);
                
                if (index == -1) {
                    triggerHandler[i].SetActive(false);
                    stand[i].SetActive(true);

                    ParticleBuy[i].SetActive(true);
                   
                }
                else {
                    triggerHandler[i].SetActive(true);
                    stand[i].SetActive(false);
                    ParticleBuy[i].SetActive(false);
                    
                }
            }
        }
        else {
            // In driving mode every slot is treated as owned, whatever the stored list holds.
            for (int i = 0; i < triggerHandler.Length; i++) {
                triggerHandler[i].SetActive(true);
                stand[i].SetActive(false);
                ParticleBuy[i].SetActive(false);
                
            }
        }

        // Invoke finds ActiveAllCar by its name string, so renaming that method stops this call.
        Invoke("ActiveAllCar", 4f);
    }

    void ActiveAllCar() {
        for (int i = 0; i < AllCars.Length; i++) {
            AllCars[i].SetActive(true);
        }
    }

    public void ShowBuyPoint() {
        purchasedCarList = Data.Instance.GetPurchaseCarList();
        // Unlike Start, this pass leaves the stand objects as they are and does not check driving
        // mode.
        for (int i = 0; i < triggerHandler.Length; i++) {
            int index = Array.IndexOf(purchasedCarList, i);
            
            if (index == -1) {
                triggerHandler[i].SetActive(false);

                ParticleBuy[i].SetActive(true);
                
            }
            else {
                triggerHandler[i].SetActive(true);
                ParticleBuy[i].SetActive(false);
                
            }
        }
    }
}
