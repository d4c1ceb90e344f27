using UnityEngine;

/// <summary>
/// A clickable pickup: with boost set it speeds up both the cart and the chute for 3 seconds,
/// otherwise it switches the chute to triple spawning for 10 seconds.
/// </summary>
public class Boost : MonoBehaviour
{
    public bool boost;
    MoveTruck vag;
    SpawnCore truba;
    float speedW, speedT;
    
    float time;
    // Start is called before the first frame update
    void Start()
    {
        if(boost){
            vag = GameObject.FindWithTag("Vagonetka").GetComponent<MoveTruck>();
            truba = GameObject.FindWithTag("Truba").GetComponent<SpawnCore>();
        }
        else{
            truba = GameObject.FindWithTag("Truba").GetComponent<SpawnCore>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // time stays 0 until clicked, so an unclicked pickup waits forever; after a click it
        // counts down and only expires once it falls to -1 or below, about one second past the set
        // duration.
        if(time == 0){

        }
        else if(time > -1){
            time -= Time.deltaTime;
        }
        else
        {
            if(boost){
                // Restore the speeds saved on click, so the boost must not outlive a cart or chute
                // swap that happened meanwhile.
                vag.speed = speedW;
                truba.speed = speedT;
            }
            else{
                truba.X3 = false;
            }
            Destroy(gameObject);
        }
    }
    void OnMouseDown(){
        // Once clicked the pickup is hidden but still clickable while its timer runs; a further
        // click would save the boosted speeds as the ones to restore.
        if(time != 0){
            return;
        }
        GetComponent<AudioSource>().Play();
        if(boost){
            // Save the current speeds before overriding them; the sprite is hidden but the object
            // lives on to run the timer.
            speedW = vag.speed;
            speedT = truba.speed;
            vag.speed = 2;
            truba.speed = 0.1f;
            GetComponent<SpriteRenderer>().enabled = false;
            time = 3;
        }
        else{
            truba.X3 = true;
            GetComponent<SpriteRenderer>().enabled = false;
            time = 10;

        }
    }

}
