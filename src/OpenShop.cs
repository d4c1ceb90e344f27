/*
 * Toggles the shop. Each click plays the sound, then either hides the object tagged Shop or
 * activates shop, and sets the cart's MoveTruck.shop flag to match, which blocks starting the
 * cart.
 */
using UnityEngine;

public class OpenShop : MonoBehaviour
{
    public GameObject shop;
    bool open = false;
    public void Click()
    {
        GetComponent<AudioSource>().Play();
        if(open == true){
        GameObject.FindWithTag("Shop").SetActive(false);
        GameObject.FindWithTag("Vagonetka").GetComponent<MoveTruck>().shop = false;
        open = false;
        }
        else{
        shop.SetActive(true);
        GameObject.FindWithTag("Vagonetka").GetComponent<MoveTruck>().shop = true;
        open = true;
            
        }
    }
}
