/*
 * Scrolls shop content horizontally so that a chosen item lines up. SetItemToFocusTo enables the
 * component, and the work is spread over the frames that follow.
 */
using Text = UnityEngine.UI.Text;
using UnityEngine;

using Assets.MeldeBex.Utils;
using UnityEngine.UI;
namespace Assets.MeldeBex.Shop
{
    public class ScrollRectController : MonoBehaviour
    {
        public ScrollRect scrollRect;

        private int amountOfUpdatesSinceStart = 0;

        private GameObject item;

        internal void SetItemToFocusTo(GameObject item)
        {
        	this.item = item;
			amountOfUpdatesSinceStart = 0;
			this.enabled = true;
        }

        void Update()
        {
            amountOfUpdatesSinceStart++;

            // The first frame does nothing. On the second, layout is forced, and the content's x
            // is set to the content's offset from the item in the scroll rect's space; for
            // example, content at 0 and item at 300 give -300. Elasticity is zeroed so the jump
            // isn't sprung back, then on the third frame it is restored and the component is
            // disabled.
            if (amountOfUpdatesSinceStart == 2)
            {
                Canvas.ForceUpdateCanvases();
                float difference = (scrollRect.transform.InverseTransformPoint(this.transform.position).x) -
                                   scrollRect.transform.InverseTransformPoint(item.transform.position).x;
                this.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(
                    difference, this.transform.GetComponent<RectTransform>().anchoredPosition.y);

                scrollRect.elasticity = 0;
            }
            
            if (amountOfUpdatesSinceStart == 3)
            {
            	scrollRect.elasticity = 0.1f;
                this.enabled = false;
            }
        }
 
    }
}
