/*
 * Spawns pickups and the Zomb object on two independent timers. When time runs out, Boost or X3 is
 * chosen with equal chance and placed at a random point inside a fixed rectangle.
 */
using UnityEngine;

public class SpawnBoost : MonoBehaviour
{
    public GameObject Boost;
    public GameObject X3;
    public GameObject Zomb;
    float time = 30;
    float timeZomb = 15;

    // Start is called before the first frame update
    void Start()
    {
        // Integer Range excludes its upper bound, so the first Zomb comes after 15 to 159 seconds.
        timeZomb = Random.Range(15, 160);
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;
        timeZomb -= Time.deltaTime;
        if(time <= 0)
        {
            int tmp;
            tmp = Random.Range(0,2);
            if(tmp == 0){
                Instantiate(Boost, new Vector3(Random.Range(-0.64f, 8.17f), Random.Range(-0.1f, 4.06f), -8), Quaternion.identity);
            }
            else{
                Instantiate(X3, new Vector3(Random.Range(-0.64f, 8.17f), Random.Range(-0.1f, 4.06f), -8), Quaternion.identity);
            }
            // Later pickups come every 60 to 599 seconds; the first one comes after 30 seconds.
            time = Random.Range(60, 600);
        }
        if(timeZomb <= 0)
        {
            Instantiate(Zomb, new Vector3(11.49f,0.27f,13.7f), Quaternion.identity);
            timeZomb = Random.Range(60, 600);
        }
    }
}
