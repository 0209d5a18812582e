/*
 * Base for components that change level after a delay. A subclass calls setReadyToGoSoon. Update
 * then adds up frame time and, once the delay has passed, waits a few more frames before calling
 * the subclass's goNowToLevel.
 */
using UnityEngine;
using Utils;

namespace Assets.MeldeBex.Games
{
    public abstract class DelayedLevelLoader: MonoBehaviour
    {

        private bool isReadyToChangeLevelSoon;
        private int howManyTimeFrameBeenRanAfterDecisionToGo;

        private float delayBeforeGoing;

        private float timeSinceDecisionToChangeLevel;

        // Use this for initialization
        void Start()
        {
            howManyTimeFrameBeenRanAfterDecisionToGo = 0;
        }


        protected void setReadyToGoSoon(float delayBeforeGoing)
        {
            this.delayBeforeGoing = delayBeforeGoing;
            this.isReadyToChangeLevelSoon = true;
            timeSinceDecisionToChangeLevel = 0;
        }

        protected abstract void goNowToLevel();


        // Update is called once per frame
        void Update()
        {
            if (isReadyToChangeLevelSoon)
            {
                if (timeSinceDecisionToChangeLevel > delayBeforeGoing)
                {
                    // The counter is 0, 1 and 2 on the first three Updates past the delay, so
                    // goNowToLevel runs on the fourth. Only Start resets the counter;
                    // setReadyToGoSoon does not.
                    if (howManyTimeFrameBeenRanAfterDecisionToGo == 3)
                    {
                        goNowToLevel();
                        isReadyToChangeLevelSoon = false;
                    }
                    howManyTimeFrameBeenRanAfterDecisionToGo++;
                }

                // Time is added after the check. The first Update after arming compares 0 with the
                // delay, so even a delay of 0 needs an extra frame.
                timeSinceDecisionToChangeLevel += Time.deltaTime;
            }
        }

    }
}
