using UnityEngine;

/// <summary>
/// Spins this object around z by speed degrees every frame.
/// </summary>
public class MoveWheel : MonoBehaviour {

    public float speed; //переменная для хранения скорости колес

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update () {
		transform.rotation *= Quaternion.Euler(new Vector3(0,0,speed));
    }
}
