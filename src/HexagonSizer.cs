/*
 * Keeps a hexagon 0.25 tall relative to its parent and sets its width so the child texture keeps
 * its aspect ratio under the parent's non-uniform scale.
 */
using UnityEngine;

public class HexagonSizer : MonoBehaviour {

    Vector3 parentScale;
    Texture texture;

    public void Rescale(bool isIntegration) {
        texture = GetComponentsInChildren<MeshRenderer>()[0].material.mainTexture;
        parentScale = transform.parent.localScale;
        // A 200x100 texture under a 16x9 parent gives 0.25 / 100 * 200 / 16 * 9 = 0.28125.
        var hexagonXScale = 0.25f / texture.height * texture.width / parentScale.x * parentScale.y;
        transform.localScale = new Vector3(hexagonXScale, 0.25f, 1);
    }
}
