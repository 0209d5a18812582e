/*
 * Middle-button data for one scene: the scene it matches, the popup it opens and its sprite.
 */
using UnityEngine;
using Assets.MeldeBex.MainMenu;

public class ButtonPopupScript : MonoBehaviour {

    public SwipingScenes scene;    

    public GameObject popUpTarget;

    public Sprite sprite;
    


}
