/*
 * Puts a blurred copy of a texture on this object's mesh. The copy is rendered at a tenth of the
 * texture's size by the scene's BlurredImageCreator camera, and the quad is then resized to fit
 * the screen.
 */
using UnityEngine;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
	class BackgroundCreator : MonoBehaviour
	{
        readonly int SCALE_DOWN_FACTOR_FOR_BLURRING = 10;

		private MeshRenderer meshRenderer;

		internal void Initialize(Texture2D texture)
		{
			meshRenderer = GetComponent<MeshRenderer>();
			GameObject blurredCreatorCameraGo = GameObject.Find("BlurredImageCreatorCamera");
			// Integer division: a 1080x1920 texture gives a 108x192 render.
			Texture2D blurredTexture = blurredCreatorCameraGo.GetComponent<BlurredImageCreator>().RTImage(texture, texture.width / SCALE_DOWN_FACTOR_FOR_BLURRING, texture.height / SCALE_DOWN_FACTOR_FOR_BLURRING);
			// The camera object is removed once the blurred texture has been made.
			Destroy(blurredCreatorCameraGo);
			meshRenderer.material.mainTexture = blurredTexture;

		    gameObject.GetComponent<QuadResizing.MakeQuadFitScreen>().Resize();
		}

    }
}
