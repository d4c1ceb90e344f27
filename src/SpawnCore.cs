/*
 * Spawns ore pieces from the pipe while the cart is at the loading spot (x < -4.2) and its bag is
 * below MaxCore. A spawn happens on any left click or when the time countdown reaches zero, after
 * which time restarts from speed. Each spawn plays one of four clips at random and rolls a tier
 * against chans to choose among core0 to core3. With X3 set, SpawnCores adds two more spawns
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnCore : MonoBehaviour
{
    public enum chanss
    {
        Ugol,
        Med

    };
    public GameObject vagonetka;
    public GameObject core0;
    public GameObject core1;
    public GameObject core2;
    public GameObject core3;
    /// <summary>
    /// Thresholds for core0 to core3 are checked in order, and the roll must exceed chans[i]; at
    /// least four entries are read.
    /// </summary>
    public int[] chans;
    public AudioClip s1;
    public AudioClip s2;
    public AudioClip s3;
    public AudioClip s4;
    AudioSource audio;
    public int tmp;
    /// <summary>
    /// Seconds until the next automatic spawn. It keeps decreasing while spawning is blocked, so
    /// the first frame the cart is ready spawns at once.
    /// </summary>
    float time = 0.2f;
    public float speed; // Скорость Добычи
    public bool X3;
    // Start is called before the first frame update
    void Start()
    {
        vagonetka = GameObject.FindWithTag("Vagonetka");
        audio = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;
        if(vagonetka == null){
            vagonetka = GameObject.FindWithTag("Vagonetka");
        }
        if(vagonetka.GetComponent<Vagonetka>().bag < vagonetka.GetComponent<Vagonetka>().MaxCore)
        {
            if(vagonetka.transform.position.x < -4.2f)
            {
                // A click spawns even before the timer runs out, and the timer is reset either
                // way.
                if(Input.GetMouseButtonDown(0) || time <= 0)
                {
                    int tmp2;
                    tmp2 = Random.Range(0, 4);
                    if(tmp2 == 0){
                        audio.clip = s1;
                        audio.Play();
                    }
                    else if(tmp2 == 1){
                        audio.clip = s2;
                        audio.Play();
                    }
                    else if(tmp2 == 2){
                        audio.clip = s3;
                        audio.Play();
                    }
                    else if(tmp2 == 3){
                        audio.clip = s4;
                        audio.Play();
                    }
                    // X3 makes each trigger spawn three pieces: two from SpawnCores, then the
                    // regular one.
                    if(X3){
                        for(int i = 0; i < 2; i++){
                            SpawnCores();
                        }
                    }
                    // The integer overload excludes the upper bound, so tmp ranges from 0 to 100.
                    tmp = Random.RandomRange(0, 101);
                    // Example with chans = {90, 60, 30, 10}: 95 gives core0 unless an object
                    // tagged Almaz already exists, in which case nothing spawns. 70 gives core1,
                    // 40 gives core2, 20 gives core3, and 10 or lower spawns nothing.
                    if(tmp > chans[0]){
                        if(GameObject.FindGameObjectWithTag("Almaz") == null){
                            Instantiate(core0, new Vector3(-4.42f, 5.19f, 14), Quaternion.Euler(new Vector3(0,0,Random.Range(-360, 360))));
                        }
                        }
                    else if(tmp > chans[1]){
                        Instantiate(core1, new Vector3(-4.42f, 5.19f, 14), Quaternion.Euler(new Vector3(0,0,Random.Range(-360, 360))));
                    }
                    else if(tmp > chans[2]){
                        Instantiate(core2, new Vector3(-4.42f, 5.19f, 14), Quaternion.Euler(new Vector3(0,0,Random.Range(-360, 360))));
                    }
                    else if(tmp > chans[3]){
                        Instantiate(core3, new Vector3(-4.42f, 5.19f, 14), Quaternion.Euler(new Vector3(0,0,Random.Range(-360, 360))));
                    }
                    // speed is the spawn interval in seconds; Boost lowers it to 0.1 for a while
                    // and then restores it.
                    time = speed;
                }
            }
        }
    }
    /// <summary>
    /// Uses the same sound and tier roll as Update, but without the position, bag or timer checks
    /// and without resetting time; it also overwrites tmp.
    /// </summary>
    void SpawnCores(){
        int tmp2;
                    tmp2 = Random.Range(0, 4);
                    if(tmp2 == 0){
                        audio.clip = s1;
                        audio.Play();
                    }
                    else if(tmp2 == 1){
                        audio.clip = s2;
                        audio.Play();
                    }
                    else if(tmp2 == 2){
                        audio.clip = s3;
                        audio.Play();
                    }
                    else if(tmp2 == 3){
                        audio.clip = s4;
                        audio.Play();
                    }
                    tmp = Random.RandomRange(0, 101);
                    if(tmp > chans[0]){
                        if(GameObject.FindGameObjectWithTag("Almaz") == null){
                            Instantiate(core0, new Vector3(-4.42f, 5.19f, 14), Quaternion.Euler(new Vector3(0,0,Random.Range(-360, 360))));
                        }
                        }
                    else if(tmp > chans[1]){
                        Instantiate(core1, new Vector3(-4.42f, 5.19f, 14), Quaternion.Euler(new Vector3(0,0,Random.Range(-360, 360))));
                    }
                    else if(tmp > chans[2]){
                        Instantiate(core2, new Vector3(-4.42f, 5.19f, 14), Quaternion.Euler(new Vector3(0,0,Random.Range(-360, 360))));
                    }
                    else if(tmp > chans[3]){
                        Instantiate(core3, new Vector3(-4.42f, 5.19f, 14), Quaternion.Euler(new Vector3(0,0,Random.Range(-360, 360))));
                    }
    }
}
