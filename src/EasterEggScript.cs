/*
 * On a click or tap release, the found egg is reported to EasterEggService, coin particles (for a
 * CoinBag item) or spark particles appear at the egg's position, and the egg object is destroyed.
 * SetEasteregg must run first to assign the egg and its sprite.
 */
using Assets.MeldeBex.Services;
using UnityEngine;

public class EasterEggScript : MonoBehaviour {

    private EasterEgg easterEgg;

    private void OnMouseUp() {
        EasterEggService.FoundEasteregg(easterEgg);

        GameObject particles;
        if (easterEgg.item is com.jalvaria.core.entities.item.CoinBag) {
            particles = Instantiate(Resources.Load("CoinRain")) as GameObject;
        } else {
            particles = Instantiate(Resources.Load("SparkRain")) as GameObject;
        }
        particles.transform.position = gameObject.transform.position;

        Destroy(gameObject);
    }

    public void SetEasteregg(EasterEgg easterEgg) {
        this.easterEgg = easterEgg;
        GetComponent<SpriteRenderer>().sprite = ItemService.GetSpriteForItem(easterEgg.item);
    }
}
