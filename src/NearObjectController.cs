/*
 * Every 0.2 seconds a coroutine collects the AICharacterControl components of all colliders within
 * radius of areaCenterPoint. The GlobalConstant flags runOnFire and policeManActive act as
 * one-shot requests. When either is set and someone is near, every enabled character found is told
 * to run from fire and the flag is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NearObjectController : MonoBehaviour
{
    public enum CharacterAction { Fighter, Runner, Shooter, PoliceManStatic, PoliceMan, Other }

    Collider[] objects;
    public List<AICharacterControl> nearObjects = new List<AICharacterControl>();
    public float radius = 30f;
    public Transform areaCenterPoint;
    StatusInGame status;

    void Start()
    {
        GlobalConstant.runOnFire = false;
        StartCoroutine(FindNearestObject());
    }

    public IEnumerator FindNearestObject()
    {
        while (true)
        {
            objects = Physics.OverlapSphere(areaCenterPoint.transform.position, radius);

            nearObjects = objects.Where(e => e.GetComponent<AICharacterControl>() != null).Select(d => d.GetComponent<AICharacterControl>()).ToList();

            nearObjects = nearObjects.Where(d => d != null).ToList();


            // The flags are cleared only inside IsFire and PoliceManFire. A flag set while nobody
            // is in range therefore stays set until a later scan finds someone.
            if (nearObjects.Count > 0)
            {

                if (GlobalConstant.runOnFire)
                    IsFire();

                if (GlobalConstant.policeManActive)
                    PoliceManFire();

            }

            yield return new WaitForSeconds(0.2f);


        }
    }

    public void IsFire()
    {
        for (int i = 0; i <= nearObjects.Count - 1; i++)
        {
            if (nearObjects[i].enabled)
            {
                nearObjects[i].RunOnFire();
                nearObjects.RemoveAt(i);
                // Stepping back after RemoveAt keeps the next item from being skipped. Disabled
                // characters remain in the list.
                i--;
            }

        }
        GlobalConstant.runOnFire = false;
    }

    public void PoliceManFire()
    {
        for (int i = 0; i <= nearObjects.Count - 1; i++)
        {
            if (nearObjects[i].enabled)
            {
                nearObjects[i].RunOnFire();
                nearObjects.RemoveAt(i);
                i--;
            }

        }

        GlobalConstant.policeManActive = false;
    }


}
