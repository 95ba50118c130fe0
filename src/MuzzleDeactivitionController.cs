/*
 * Turns its object off again fireRateTime seconds after each time it is enabled.
 */
using UnityEngine;

public class MuzzleDeactivitionController : MonoBehaviour
{
    public float fireRateTime;
    private void OnEnable()
    {
        Invoke("Deactive", fireRateTime);
    }

    void Deactive()
    {
        this.gameObject.SetActive(false);
    }
}
