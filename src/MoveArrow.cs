/*
 * Button handler that moves the canvas to x -0.15 and z -18, taking y from downs when down is set
 * and from ups otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveArrow : MonoBehaviour
{
    public bool down;
    public GameObject canvas;
    public float downs;
    public float ups;
    public void Click()
    {
        Debug.Log("Fdf");
        if(down){
            canvas.GetComponent<RectTransform>().localPosition = new Vector3(-0.15f, downs, -18f);
        }
        else{
            canvas.GetComponent<RectTransform>().localPosition = new Vector3(-0.15f, ups , -18f);
        }
    }
}
