/*
 * Switches a holder's mesh between a default and a highlight material. The renderer and both
 * materials must be set through the three setters before ActivateHighLight is called, because it
 * uses them without checks.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.SlingShotGame {
	class HolderActor : MonoBehaviour {
		private Material defaultMaterial, highLightMaterial;
		private MeshRenderer meshRenderer;
		
		internal void SetMeshRenderer (MeshRenderer meshRenderer)
		{
			this.meshRenderer = meshRenderer;
		}
		
		internal void SetDefaultMaterial (Material defaultMaterial)
		{
			this.defaultMaterial = defaultMaterial;
		}
		
		internal void SetHolderMaterial (Material highLightMaterial)
		{
			this.highLightMaterial = highLightMaterial;
		}
		
		internal void ActivateHighLight (bool activateNotDeactivate)
		{
			if (activateNotDeactivate) {
				this.meshRenderer.material = highLightMaterial;
			} else {
				this.meshRenderer.material = defaultMaterial;
			}
		}
	}
}
