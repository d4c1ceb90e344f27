/*
 * A clickable enemy that drifts left every frame. Each click knocks it right and costs one health,
 * and at zero health it adds a crystal to the Vagonetka. Touching any trigger takes a third of the
 * Vagonetka's baks.
 */
using JetBrains.Annotations;
using UnityEngine;


public class Monster : MonoBehaviour
{
    

    public float speed;
    private int health = 3;
    public float speedO;
    private Vagonetka vag;
    public AudioClip die;
    void Start()
    {
        vag = GameObject.FindWithTag("Vagonetka").GetComponent<Vagonetka>();
        GetComponent<AudioSource>().Play();
    }
    void Update()
    {
        if(GetComponent<Rigidbody2D>().velocity.x > 0) {
            GetComponent<Rigidbody2D>().velocity -= new Vector2(0.1f, 0f);
        }
       
        transform.position -= new Vector3(speed, 0, 0);
        if(health == 0)
        {
            GetComponent<AudioSource>().clip = die;
            GetComponent<AudioSource>().Play();
            vag.crystals++;
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // With integer division, 10 baks lose 3 and keep 7, and fewer than 3 baks lose nothing.
        vag.baks -= vag.baks / 3;
        Destroy(gameObject);
    }
    void OnMouseDown()
    {
        GetComponent<Rigidbody2D>().AddForce(Vector2.right * speedO, ForceMode2D.Impulse);
        health--;
    }
}
