using UnityEngine;

namespace Assets.MeldeBex.Games.Integration
{
	internal class MoveToIntegrationCanvas : MonoBehaviour
	{
		private const string INTEGRATION_CANVAS = "IntegrationCanvas";

		private void Awake()
		{
			// worldPositionStays is false, so the layout is set relative to the canvas. The
			// stretch anchors and zero offsets then fill the canvas completely.
			base.transform.SetParent(GameObject.FindGameObjectWithTag(INTEGRATION_CANVAS).transform, false);
			RectTransform component = GetComponent<RectTransform>();
			component.anchorMax = new Vector2(1f, 1f);
			component.anchorMin = new Vector2(0f, 0f);
			component.offsetMin = new Vector2(0f, 0f);
			component.offsetMax = new Vector2(0f, 0f);
			component.localScale = new Vector3(1f, 1f, 1f);
			component.eulerAngles = new Vector3(0f, 0f, 0f);
			// As the first sibling it renders behind the canvas's other children.
			base.transform.SetAsFirstSibling();
		}
	}
}
