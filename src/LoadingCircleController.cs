/*
 * Spins its object about the axis facing the screen at speed degrees per second while enabled.
 * Disabling stops the spin and also deactivates the whole object.
 */
using UnityEngine;

public class LoadingCircleController : MonoBehaviour {

    public float speed;
    private bool animationEnabled;

    // Update is called once per frame
    void Update()
    {
        if (animationEnabled)
        {
            transform.Rotate(Vector3.back, speed*Time.deltaTime);
        }
    }

    public void EnableAnimation()
    {
        animationEnabled = true;
    }

    public void DisableAnimation()
    {
        animationEnabled = false;
        gameObject.SetActive(false);
    }

}
