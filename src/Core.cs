using UnityEngine;

/// <summary>
/// A piece of ore; its tag says which counter it adds to when it lands in the cart.
/// </summary>
public class Core : MonoBehaviour
{
    Vagonetka vagonetka;
    
    // Start is called before the first frame update
    void Start()
    {
        float tmp;
        tmp = Random.Range(0.05f, 0.1f);
        transform.localScale = new Vector3(tmp, tmp, tmp);

        vagonetka = GameObject.FindWithTag("Vagonetka").GetComponent<Vagonetka>();
        // Registered so MoveTruck can destroy every ore when the cart reaches the sell point.
        vagonetka.ruds.Add(gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(gameObject.tag == "Ugol"){
            vagonetka.ugol ++;
            // Untagging makes each ore count only once, even if it triggers again.
            gameObject.tag = "Untagged";
        }else if(gameObject.tag == "Med"){
            vagonetka.med ++;
            gameObject.tag = "Untagged";
        }else if(gameObject.tag == "Iron"){
            vagonetka.iron ++;
            gameObject.tag = "Untagged";
        }
        // Parent to the cart only while there is room, so counted ore rides along with it; ore
        // already riding in the cart is not counted again when it triggers again.
        if(vagonetka.bag < vagonetka.MaxCore && transform.parent != vagonetka.transform)
        {
            vagonetka.bag ++;
            if(vagonetka != null){
            transform.parent = vagonetka.transform;
            }
        }
        // Surplus ore landing while the cart still sits at its loading spot is discarded, except
        // on contact with a diamond.
        if(vagonetka.bag > vagonetka.lim){
            if(vagonetka.MyPos.x == -4.39f && col.tag != "Almaz"){
                Destroy(gameObject);
             }   
            
        }
    }
}
