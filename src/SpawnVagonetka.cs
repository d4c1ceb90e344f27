/*
 * At scene start, rebuilds the saved cart and pipe from the names BuyItem wrote to PlayerPrefs,
 * placing them at the fixed positions BuyItem also uses.
 */
using UnityEngine;

public class SpawnVagonetka : MonoBehaviour
{
    public GameObject Truba1;
    public GameObject Truba2;
    public GameObject Truba3;
    public GameObject Vag1;
    public GameObject Vag2;
    public GameObject Vag3;
    public GameObject Vag4;
    public GameObject Vag5;
    public string vag;
    // Start is called before the first frame update
    void Start()
    {
        vag = PlayerPrefs.GetString("Vagonetka");
        // Each saved name selects the next prefab up: "Vag1" spawns Vag2 and so on, up to "Vag4"
        // spawning Vag5. Any other or missing name spawns Vag1.
        if(PlayerPrefs.GetString("Vagonetka") == "Vag1"){
            Instantiate(Vag2, new Vector3(-4.39f, 0.11f, 13.4f), Quaternion.identity);
        }
        else if(PlayerPrefs.GetString("Vagonetka") == "Vag2"){
            Instantiate(Vag3, new Vector3(-4.39f, 0.11f, 13.4f), Quaternion.identity);
        }
        else if(PlayerPrefs.GetString("Vagonetka") == "Vag3"){
            Instantiate(Vag4, new Vector3(-4.39f, 0.11f, 13.4f), Quaternion.identity);
        }
        else if(PlayerPrefs.GetString("Vagonetka") == "Vag4"){
            Instantiate(Vag5, new Vector3(-4.39f, 0.11f, 13.4f), Quaternion.identity);
        }
        else{
            Instantiate(Vag1, new Vector3(-4.39f, 0.11f, 13.4f), Quaternion.identity);
        }
         // Pipe names map directly: "Trub2" to Truba2, "Trub3" to Truba3, and anything else to
         // Truba1.
         if(PlayerPrefs.GetString("Truba") == "Trub2")
        {
            Instantiate(Truba2, new Vector3(-4.43f, 4.77f, 13), Quaternion.identity);
        }
        else if(PlayerPrefs.GetString("Truba") == "Trub3")
        {
            Instantiate(Truba3, new Vector3(-4.43f, 4.77f, 13), Quaternion.identity);
        }
        else{
        Instantiate(Truba1, new Vector3(-4.43f, 4.77f, 13), Quaternion.identity);
            
        }
    }
}
