using UnityEngine;
namespace Assets.MeldeBex.MainMenu.Helperfunctions
{
    /// <summary>
    /// Used to overwrite the sorting order of an element. This is useful when the item is instantiated at
    /// runtime. The script should be part of the object that is instantiated.
    /// </summary>
    class OverrideSortingOfCanvasObject : MonoBehaviour {

        public int sortingOrder;

        public Canvas canvas;
        /// <summary>
        /// Start runs after instantiation, so the override is applied even to objects created at
        /// runtime. It falls back to a Canvas on the same object.
        /// </summary>
        private void Start()
        {
            if (canvas == null)
            {
                canvas = GetComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = sortingOrder;
        }

    }
}
