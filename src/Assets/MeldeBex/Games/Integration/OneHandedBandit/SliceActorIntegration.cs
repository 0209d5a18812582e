/*
 * Forwards a mouse release on this object's collider to rollRotater, which toggles the roll drawn
 * by mr.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Integration.OneHandedBandit
{
    class SliceActorIntegration : MonoBehaviour
    {

        public RollRotater rollRotater;
        public MeshRenderer mr;

        private void OnMouseUp()
        {
            rollRotater.ToggleRotation(mr);
        }


    }
}
