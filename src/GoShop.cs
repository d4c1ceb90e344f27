/*
 * Button handler that shows sh and hides ps.
 */
using UnityEngine;

public class GoShop : MonoBehaviour
{
    public GameObject sh;
    public GameObject ps;
    public void Click(){
        sh.SetActive(true);
        ps.SetActive(false);
    }
}
