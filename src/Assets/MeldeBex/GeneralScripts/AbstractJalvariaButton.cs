/*
 * Base for buttons that react only when no full-screen dialogue is open and the navigation
 * tutorial is hidden, finished or not allowed. The release point must still hit this object's
 * Collider2D.
 */
using Assets.MeldeBex.TutorialManager;
using Assets.MeldeBex.Utils;
using UnityEngine;

namespace Assets.MeldeBex.GeneralScripts
{
    abstract class AbstractJalvariaButton : MonoBehaviour
    {
        private Collider2D thisCollider2D;
        void Awake()
        {
            thisCollider2D = GetComponent<Collider2D>();
        }

        void OnMouseUp()
        {
            // Taps pass through to nothing while a full-screen dialogue is shown.
            if (CanvasManager.GetIsFullScreenDialogueActive())
            {
                return;
            }
            if (Config.HideTutorial() || TutorialMaster.IsTutorialFinishedOrNotAllowed(TutorialType.NavigationTutorial))
            {
                Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                var cols = Physics2D.OverlapPointAll(worldPoint);
                foreach (var col in cols)
                {
                    // Any Collider2D type counts, cached in Awake.
                    if (col == thisCollider2D)
                    {
                        ClickButton();
                    }
                }
            }
        }

        protected abstract void ClickButton();
    }
}
