/*
 * On start, stretches this object's RectTransform to fill its parent with zero margins and makes
 * its Canvas use its own sorting order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.SplashScreen {
	class SplashScreenRectTransformModifier : MonoBehaviour {

		// Use this for initialization
		void Start () {
			RectTransform rect = gameObject.GetComponent<RectTransform>();
			rect.anchorMax = new Vector2(1,1);
			rect.anchorMin = new Vector2(0,0);

			rect.offsetMin = new Vector2(0,0);
			rect.offsetMax = new Vector2(0,0);
			

			gameObject.GetComponent<Canvas>().overrideSorting = true;
		}
	}
}
