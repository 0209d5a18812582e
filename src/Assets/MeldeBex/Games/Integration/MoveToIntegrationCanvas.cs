/*
 * On Awake, moves this UI element under the object tagged IntegrationCanvas and stretches it to
 * fill that canvas with zero offsets, unit scale and no rotation. It then becomes the first
 * sibling, so later siblings draw over it.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration
{
	internal class MoveToIntegrationCanvas : MonoBehaviour
	{
		private const string INTEGRATION_CANVAS = "IntegrationCanvas";

		private void Awake()
		{
			transform.SetParent(GameObject.FindGameObjectWithTag(INTEGRATION_CANVAS).transform, false);
			RectTransform rectTransform = GetComponent<RectTransform>();
			rectTransform.anchorMax = new Vector2(1f, 1f);
			rectTransform.anchorMin = new Vector2(0f, 0f);
			rectTransform.offsetMin = new Vector2(0f, 0f);
			rectTransform.offsetMax = new Vector2(0f, 0f);
			rectTransform.localScale = new Vector3(1f, 1f, 1f);
			rectTransform.eulerAngles = new Vector3(0f, 0f, 0f);
			transform.SetAsFirstSibling();
		}
	}
}
