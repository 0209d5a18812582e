/*
 * Raises the listed sprites and all their sprite and mesh renderer descendants above the tutorial
 * overlay by adding 11 to their sorting order, and lowers them again afterwards.
 */
using UnityEngine;

public class PlaceElementsOverTutorialScript : MonoBehaviour {

	public SpriteRenderer[] elementsToPlaceOverTutorial;

	public void BringElementsToFront() {
		foreach (SpriteRenderer spriteRenderer in elementsToPlaceOverTutorial) {
			foreach (SpriteRenderer spriteRen in spriteRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true)) {
				// Only orders below 11 are raised, so a repeated call does not shift twice; for
				// example, 3 becomes 14, and 14 stays 14.
				if (spriteRen.sortingOrder < 11)
					spriteRen.sortingOrder += 11;
			}

			// Mesh renderers under the same root get the same shift, so they keep their order
			// relative to the sprites.
			foreach (MeshRenderer meshRen in spriteRenderer.gameObject.GetComponentsInChildren<MeshRenderer>(true)) {
				if (meshRen.sortingOrder < 11)
					meshRen.sortingOrder += 11;
			}
		}
	}

	public void SendElementsToBack() {
		foreach (SpriteRenderer spriteRenderer in elementsToPlaceOverTutorial) {
			foreach (SpriteRenderer spriteRen in spriteRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true)) {
				// This reverses the raise for orders of 11 and above; for example, 14 becomes 3.
				if (spriteRen.sortingOrder > 10)
					spriteRen.sortingOrder -= 11;
			}

			foreach (MeshRenderer meshRen in spriteRenderer.gameObject.GetComponentsInChildren<MeshRenderer>(true)) {
				if (meshRen.sortingOrder > 10)
					meshRen.sortingOrder -= 11;
			}
		}
	}

}
