using UnityEngine;

public class StatusZeroAll : MonoBehaviour {


    public StatusInGame[] cars;
    
    
	// Use this for initialization
	void OnEnable () {
        

        // Zeroes the hp of every listed car each time this object is enabled.
        for(int i=0;i<cars.Length;i++)
        {
            cars[i].hp = 0;
        }

            
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
