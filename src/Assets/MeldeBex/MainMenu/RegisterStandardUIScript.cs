/*
 * On Awake, hands this object to the CanvasManager as its standard UI panel, moves it under the
 * canvas while keeping its local layout, and starts it hidden.
 */
using UnityEngine;

namespace Assets.MeldeBex.MainMenu
{
    class RegisterStandardUIScript : MonoBehaviour
    {

        void Awake()
        {
            CanvasManager canvasManager = GameObject.FindWithTag("CanvasManager").GetComponent<CanvasManager>();

            canvasManager.standardUIPanel = gameObject;

            gameObject.transform.SetParent(canvasManager.gameObject.transform, false);

            gameObject.SetActive(false);
        }
    }
}
