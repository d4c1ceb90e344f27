/*
 * Holds the cart state that the other scripts share: capacity and fill count, the spawned ore
 * list, currencies, per-type ore counts and position. It loads the currencies from PlayerPrefs at
 * start, shows them on the canvas texts every frame and writes them back on every physics step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Vagonetka : MonoBehaviour
{
    [Range (0, 30)]
    public int MaxCore = 15;
    public int bag;
    /// <summary>
    /// Core adds each spawned piece here; MoveTruck destroys them all and clears the list at the
    /// sale point.
    /// </summary>
    public List<GameObject> ruds = new List<GameObject>();
    public int baks;
    public int crystals;
    // Счетчик Руды
    public int ugol, med, iron;
    public int lim;
    // Вывод бабла
    public Vector2 MyPos;
    public Text many;
    public Text crystal;
    public string vag;
    // Start is called before the first frame update
    void Start()
    {
        vag = PlayerPrefs.GetString("Vagonetka");
        baks = PlayerPrefs.GetInt("Baks");
        crystals = PlayerPrefs.GetInt("Crystal");
        many = GameObject.Find("Canvas/Money").GetComponent<Text>();
        crystal = GameObject.Find("Canvas/Crystals").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        many.text = baks.ToString();
        crystal.text = crystals.ToString();
        // Copied each frame so that Core can check whether the cart sits at the loading x of
        // -4.39.
        MyPos = transform.position;
    }
    void FixedUpdate(){
        PlayerPrefs.SetInt("Baks", baks);
        PlayerPrefs.SetInt("Crystal", crystals);
        PlayerPrefs.Save();
    }
}
