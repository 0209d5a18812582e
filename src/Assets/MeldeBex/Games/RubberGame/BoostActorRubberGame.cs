/*
 * Moves the boost particle effect to a world position and switches its particle emission on or
 * off.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.RubberGame
{
    public class BoostActorRubberGame : MonoBehaviour
    {
    
        public ParticleSystem ps;

        internal void SetEmitting(bool enabled)
        {
            ps.enableEmission = enabled;
        }

        internal void SetPosition(Vector2 mousePositionInWorld)
        {
            transform.position = mousePositionInWorld;
        }

    }
}
