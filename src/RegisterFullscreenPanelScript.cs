/*
 * Registers its GameObject in the canvas manager's full-screen panel list on Awake, then hides it.
 */
using UnityEngine;

public class RegisterFullscreenPanelScript : MonoBehaviour
{
    void Awake()
    {
        GameObject.FindWithTag("CanvasManager").GetComponent<CanvasManager>().fullScreenPanels.Add(this.gameObject);
        this.gameObject.SetActive(false);
    }
}
