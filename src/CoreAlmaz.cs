using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A diamond: clicking it grants one crystal, and the object lingers 1.5 s for its pickup
/// animation.
/// </summary>
public class CoreAlmaz : MonoBehaviour
{
    Vagonetka vag;
    bool taken;
    // Start is called before the first frame update
    void Start()
    {
        vag = GameObject.FindWithTag("Vagonetka").GetComponent<Vagonetka>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown(){
        // Clicks during the pickup animation grant nothing more.
        if(taken){
            return;
        }
        taken = true;
        vag.crystals += 1;
        GetComponent<Animator>().Play("TakeAlmaz");
        Destroy(gameObject, 1.5f);
    }
}
