using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games.SwapGame
{
    public class GlueActor : MonoBehaviour
    {
        private Texture texture;

        /// <summary>
        /// Glue sits half a block toward its neighbour at z -5. The parent is the first block of
        /// the pair, so the glue moves with it.
        /// </summary>
        internal void SetUpGlue(Transform parent, DirectionEnum direction)
        {
            transform.SetParent(parent);
            texture = GetComponent<MeshRenderer>().material.mainTexture;
            SetLocalScale();
            switch (direction)
            {
                case DirectionEnum.Up:
                    SetVecticalRotation();
                    transform.localPosition = new Vector3(0,0.5f,-5);
                    break;
                case DirectionEnum.Down:
                    SetVecticalRotation();
                    transform.localPosition = new Vector3(0, -0.5f, -5);
                    break;
                case DirectionEnum.Left:
                    transform.localPosition = new Vector3(-0.5f, 0, -5);
                    break;
                default:
                    transform.localPosition = new Vector3(0.5f, 0, -5);
                    break;
            }
        }

        //scale corresponding to texture. This helps to determine the right size with regard to the texture orientation.
        private void SetLocalScale()
        {
            // The width/height ratio of the texture keeps its aspect at height 1.
            transform.localScale = new Vector3((float)texture.width / texture.height, 1, 1);
        }

        //We need to adjust the rotation if the images are vertical style images.
        private void SetVecticalRotation()
        {
            // 90 or 270 degrees lays the glue along the vertical join; the side is chosen at
            // random.
            transform.eulerAngles = new Vector3(0, 0, MathUtils.RandomBool() ? 90 : 270);
        }
    }
}
