/*
 * Hides the active full-screen dialogue when its Close handler is invoked.
 */
using UnityEngine;

namespace Assets.MeldeBex.GUI.UIElements.WinPopup
{
    class CloseFullScreenScript : MonoBehaviour
    {


        public void Close()
        {
            DisplayFullscreenDialogues.HideFullScreenDialogue();
        }

    }
}
