/*
 * Base for tap buttons. Start forwards to the AnotherStart hook for subclasses. On mouse release,
 * the button fires only if the release point still lies on its own BoxCollider2D.
 */
using UnityEngine;

namespace Assets.MeldeBex.GeneralScripts
{
    abstract class AbstractButton : MonoBehaviour
    {

        private void Start()
        {
            AnotherStart();
        }

        protected virtual void AnotherStart()
        {

        }


        void OnMouseUp()
        {
            // OnMouseUp goes to the collider where the press began, so the release point is tested
            // separately. Releasing off the button does nothing.
            Vector2 worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var cols = Physics2D.OverlapPointAll(worldPoint);
            foreach (var col in cols)
            {
                if (col == GetComponent<BoxCollider2D>())
                {
                    ButtonTouched();
                }
            }
        }

        protected abstract void ButtonTouched();
    }
}
