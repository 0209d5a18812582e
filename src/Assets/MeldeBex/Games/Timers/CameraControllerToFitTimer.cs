/*
 * Places the game timer on screen, either centred and turned a quarter turn, or beside the play
 * area. For the side layout, the camera is shifted so that a strip opens next to a 10-unit-high
 * background, and the timer is centred in that strip and scaled to it.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Timers
{

    class CameraControllerToFitTimer : MonoBehaviour
    {
        public Transform timerTransform;
        public bool adTimerToMiddleNotSide = true;
        private readonly float zDepth = 6f;

        void Awake()
        {
            if (adTimerToMiddleNotSide)
            {
                MoveTimerToMiddle();
            }
            else
            {
                MoveTimerToSide(false);
            }
        }


        protected void MoveTimerToSide(bool isLeft)
        {
            // 1 puts the timer on the right, -1 on the left; the y scale also flips with it.
            float handedness = 1;
            if (isLeft)
            {
                handedness = -1;
            }
            //sets the zoom to fit the background height
            Camera.main.orthographicSize = 5.4f;
            // For a 16:9 screen, aspect is 1.778. The background spans 10 * 1.778 = 17.78 units
            // and the view 10.8 * 1.778 = 19.2, so the camera moves 0.711 away from the timer's
            // side, opening a strip 1.42 wide.
            float camMove = -handedness * ((10f * Screen.width / Screen.height - Camera.main.orthographicSize * 2f * Screen.width / Screen.height) / 2f);
            Camera.main.transform.position = new Vector3(camMove, 0, -10f);
            // Timer centre is half the view width from the origin, 9.6 at 16:9, which is the
            // middle of the strip from 8.89 to 10.31.
            float transformPos = handedness * Camera.main.orthographicSize * Screen.width / Screen.height;
            timerTransform.position = new Vector3(transformPos, 0, zDepth);
            var spriteOfTimer = timerTransform.GetComponentInChildren<SpriteRenderer>().sprite;
            float timerHeight = spriteOfTimer.bounds.size.x;
            // The timer spans 80% of the strip width, twice the camera's shift either way. The
            // sprite's x size is used because the timer is drawn sideways.
            float timerScale = Mathf.Abs(camMove) * 2 / timerHeight * 0.8f;
            timerTransform.localScale = new Vector3(timerScale, handedness * timerScale, 1);
        }


        private void MoveTimerToMiddle()
        {
            timerTransform.position = new Vector3(0, 0, zDepth);
            timerTransform.localEulerAngles = new Vector3(0, 0, -90); ;
        }

    }
}
