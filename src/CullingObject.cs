/*
 * Hides every mesh renderer in the instantiated scene, then on each frame turns back on the
 * renderers whose colliders lie within radius of this object. Nothing here disables a renderer
 * again, so the set of visible objects only grows as this object moves.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CullingObject : MonoBehaviour {
    public GameObject SceneObject;
    public float radius = 100f;
    public GameController gamecontroller;
    Collider[] objects;
    public List<MeshRenderer> AllOnObject;
    public MeshRenderer[] allSceneObject;

    void Start() {
        // GetAllMeshRender reads GameController.CompleteScene, which GameController assigns in its
        // Start, so this has to run after that.
        Invoke("GetAllMeshRender", 3f);
    }

    void GetAllMeshRender() {
        gamecontroller = FindObjectOfType<GameController>();
        SceneObject = gamecontroller.CompleteScene;
        allSceneObject = SceneObject.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < allSceneObject.Length; i++) {
            allSceneObject[i].enabled = false;
        }
        StartCoroutine(FindNearestObject());
    }

    public void activeObject() {
        objects = Physics.OverlapSphere(transform.position, radius);
        // Only colliders that have a MeshRenderer on the same GameObject count. A renderer on a
        // parent or child of the collider is not found.
        AllOnObject = objects.Where(e => e.GetComponent<MeshRenderer>() != null).Select(d => d.GetComponent<MeshRenderer>()).ToList();

        if (AllOnObject.Count > 0) {
            foreach (MeshRenderer _Object in AllOnObject) {
                _Object.enabled = true;
            }
        }
    }

    /// <summary>
    /// Loops forever with one overlap query per frame, until this GameObject is deactivated or
    /// destroyed.
    /// </summary>
    public IEnumerator FindNearestObject() {
        while (true) {
            objects = Physics.OverlapSphere(transform.position, radius);
            AllOnObject = objects.Where(e => e.GetComponent<MeshRenderer>() != null).Select(d => d.GetComponent<MeshRenderer>()).ToList();

            if (AllOnObject.Count > 0) {
                foreach (MeshRenderer _Object in AllOnObject) {
                    _Object.enabled = true;


                }
            }
            yield return null;
        }
    }
}
