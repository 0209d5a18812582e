/*
 * Hook the countdown calls when it ends, so each game can start its own play phase.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Timers
{
    internal abstract class GameSchedulePrototype : MonoBehaviour
    {
        internal abstract void GoToGame();
    }
}
