using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.WinDialogue
{
    class WinPopupRectTransformModifier : MonoBehaviour
    {
        

        void Start()
        {
            //currently we have to set the transform/offset settings manually here cause of a bug that sets it wrongly in the fullCanvas on start
            RectTransform rt = gameObject.GetComponent<RectTransform>();
            // Stretches the popup to fill its parent with zero offsets.
            rt.anchorMax = new Vector2(1, 1);
            rt.anchorMin = new Vector2(0, 0);
            rt.offsetMin = new Vector2(0,0);
            rt.offsetMax = new Vector2(0,0);
        }
    }
}
