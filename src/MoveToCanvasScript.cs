/*
 * On Awake, reparents this object under the CanvasManager's object, keeping its local position,
 * rotation and scale.
 */
using UnityEngine;

class MoveToCanvasScript : MonoBehaviour {

    void Awake()
    {
        CanvasManager canvasManager = GameObject.FindWithTag("CanvasManager").GetComponent<CanvasManager>();

        gameObject.transform.SetParent(canvasManager.gameObject.transform, false);
    }
}
