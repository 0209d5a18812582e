/*
 * On Start, moves the guide text above the centre by the top text offset, which is twice the half
 * text-area height plus the image height, computed from the normal texture.
 */
using UnityEngine;
using Assets.MeldeBex.Utils;

namespace Assets.MeldeBex.Games.FindDifferencesGame
{
    class GuideTextController : MonoBehaviour
    {
        private TweakValuesHereFindDifferencesGame tweakValuesHereFindDifferencesGame;

        // Use this for initialization
        void Start()
        {
            tweakValuesHereFindDifferencesGame = GameObject.Find("TweakValuesHere").GetComponent<TweakValuesHereFindDifferencesGame>();
            transform.position = new Vector3(0f, CoordinatesOfElements.GetTopOrBottomTextOffsetYInWorldCoordinates(tweakValuesHereFindDifferencesGame.normalTexture), 0f);
        }
    }
}
