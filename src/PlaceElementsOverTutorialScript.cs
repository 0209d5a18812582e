using UnityEngine;

public class PlaceElementsOverTutorialScript : MonoBehaviour {

	public SpriteRenderer[] elementsToPlaceOverTutorial;

	public void BringElementsToFront() {
		foreach (SpriteRenderer spriteRenderer in elementsToPlaceOverTutorial) {
			SpriteRenderer[] spriteRenderers = spriteRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
			foreach (SpriteRenderer spriteRen in spriteRenderers) {
				if (spriteRen.sortingOrder < 11)
					spriteRen.sortingOrder += 11;
			}

			MeshRenderer[] meshRenderers = spriteRenderer.gameObject.GetComponentsInChildren<MeshRenderer>(true);
			foreach (MeshRenderer meshRen in meshRenderers) {
				if (meshRen.sortingOrder < 11)
					meshRen.sortingOrder += 11;
			}
		}
	}

	public void SendElementsToBack() {
		foreach (SpriteRenderer spriteRenderer in elementsToPlaceOverTutorial) {
			SpriteRenderer[] spriteRenderers = spriteRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
			foreach (SpriteRenderer spriteRen in spriteRenderers) {
				if (spriteRen.sortingOrder > 10)
					spriteRen.sortingOrder -= 11;
			}

			MeshRenderer[] meshRenderers = spriteRenderer.gameObject.GetComponentsInChildren<MeshRenderer>(true);
			foreach (MeshRenderer meshRen in meshRenderers) {
				if (meshRen.sortingOrder > 10)
					meshRen.sortingOrder -= 11;
			}
		}
	}

}
