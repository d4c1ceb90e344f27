/*
 * Shop button that buys or re-equips a cart or a pipe, chosen by the Vagonetka flag. Click reads
 * the balances from the cart's Vagonetka component. On the first purchase it subtracts both costs
 * and stores the new balances and this object's name in PlayerPrefs. It then destroys the tagged
 * cart or pipe and instantiates obj at the fixed spot where SpawnVagonetka places it. After that,
 * buy is 1, and later clicks only swap and save the choice, at no cost.
 */
using UnityEngine;

public class BuyItem : MonoBehaviour
{
    public int costBaks;  // Схема получения бабла
    public int costCrystals;
    /// <summary>
    /// 0 means not bought and 1 means owned; any other value makes Click do nothing.
    /// </summary>
    public int buy;
    public Vagonetka vagonetka;
    MoveTruck truck;
    public GameObject obj;
    public bool Vagonetka;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Click()
    {
        vagonetka = GameObject.FindWithTag("Vagonetka").GetComponent<Vagonetka>();
        truck = GameObject.FindWithTag("Vagonetka").GetComponent <MoveTruck>(); 
        if(Vagonetka){
            // Both currencies must cover their costs. For example, with 50 baks, 2 crystals and
            // costs of 40 and 3, nothing happens while buy is 0.
            if(vagonetka.baks >= costBaks && vagonetka.crystals >= costCrystals && buy == 0){
                vagonetka.baks -= costBaks;
                vagonetka.crystals -= costCrystals;
                buy = 1;
                PlayerPrefs.SetInt("Baks", vagonetka.baks);
                PlayerPrefs.SetInt("Crystal", vagonetka.crystals);
                PlayerPrefs.SetString("Vagonetka", gameObject.name);
                PlayerPrefs.Save();
                // GameObject.Find only returns active objects, so both lights are switched on
                // before the old cart is destroyed; this lets the new cart's MoveTruck.Start find
                // them by name.
                truck.GREEN.SetActive(true);
                truck.RED.SetActive(true);
                Destroy(GameObject.FindWithTag("Vagonetka"));
                Instantiate(obj, new Vector3(-4.39f, 0.11f, 13.4f), Quaternion.identity);
            }
            else if(buy == 1)
            {
                truck.GREEN.SetActive(true);
                truck.RED.SetActive(true);
                Destroy(GameObject.FindWithTag("Vagonetka"));
                PlayerPrefs.SetString("Vagonetka", gameObject.name);
                PlayerPrefs.Save();
                Instantiate(obj, new Vector3(-4.39f, 0.11f, 13.4f), Quaternion.identity);
            }
        }
        else{
            if(vagonetka.baks >= costBaks && vagonetka.crystals >= costCrystals && buy == 0){
                vagonetka.baks -= costBaks;
                vagonetka.crystals -= costCrystals;
                buy = 1;
                PlayerPrefs.SetInt("Baks", vagonetka.baks);
                PlayerPrefs.SetInt("Crystal", vagonetka.crystals);
                PlayerPrefs.SetString("Truba", gameObject.name);
                PlayerPrefs.Save();
                Destroy(GameObject.FindWithTag("Truba"));
                Instantiate(obj, new Vector3(-4.43f, 4.77f, 13), Quaternion.identity);
            }
            else if(buy == 1)
            {
                Destroy(GameObject.FindWithTag("Truba"));
                PlayerPrefs.SetString("Truba", gameObject.name);
                PlayerPrefs.Save();
                Instantiate(obj, new Vector3(-4.43f, 4.77f, 13), Quaternion.identity);
            }
        }
    }
}
