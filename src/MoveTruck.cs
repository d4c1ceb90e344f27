/*
 * Drives the ore cart between the loading spot and the sale point, and turns ore into money. A
 * left click right of world x -7.2 starts the cart, but only with the shop closed and bag equal to
 * MaxCore; it sets IsClick and shows the green light. The cart then moves right by speed each
 * frame until x reaches 11. There the ore objects are destroyed, the counts are priced into sum,
 * and sum is shown on a spawned money label. When the time countdown runs out, the cart rolls back
 * left and pays sum into baks.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoveTruck : MonoBehaviour
{
    public GameObject vagonetka;
    bool IsClick;
    public float speed = 1, time = 2, speedW;
    public Transform rightWheel;
    public Transform leftWheel;
    public GameObject many; // экземпляр денег
    public GameObject mony; // деньги для копии
    public GameObject RED, GREEN;
    int sum; // Переменная для подксета денег
    public Vector2 cour; // координаты мыши
    public bool shop;
    public Sprite green, red;
    public SpriteRenderer Swetofor;
    // Start is called before the first frame update
    void Start()
    {
        // The wheels are looked up by path name as the children Coll and Coll (1) of the tagged
        // cart.
        vagonetka = GameObject.FindWithTag("Vagonetka");
        rightWheel = GameObject.Find(vagonetka.name + "/Coll").GetComponent<Transform>();
        leftWheel = GameObject.Find(vagonetka.name + "/Coll (1)").GetComponent<Transform>();
        Swetofor = GameObject.Find("Svetofor01").GetComponent<SpriteRenderer>();
        RED = GameObject.Find("Red");
        GREEN = GameObject.Find("Green");
        GREEN.SetActive(false);
        RED.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        cour = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if(Input.GetMouseButtonDown(0)){
            if(cour.x > -7.2){
                if(shop == false){
                    if(vagonetka.GetComponent<Vagonetka>().bag == vagonetka.GetComponent<Vagonetka>().MaxCore)
                    {
                        IsClick = true;
                        Swetofor.sprite = green;
                        GREEN.SetActive(true);
                        RED.SetActive(false);
                    }
                }
            }
        }
        // If the cart object has been destroyed, the current one and its wheels are looked up
        // again by tag.
        if(vagonetka == null){
            vagonetka = GameObject.FindWithTag("Vagonetka");
            rightWheel = GameObject.Find(vagonetka.name + "/Coll").GetComponent<Transform>();
            leftWheel = GameObject.Find(vagonetka.name + "/Coll (1)").GetComponent<Transform>();
        }
        // Status = false -- Едет назад
        if(IsClick == false)
        {
            // The return trip runs only once the countdown has passed 2 seconds after the last
            // forward frame and the bag is empty. It stops when x is at or below -4.2, where
            // SpawnCore starts filling.
            if(vagonetka.transform.position.x > -4.2f){
                if(time < 0 ){
                    if(vagonetka.GetComponent<Vagonetka>().bag == 0){
                        // Left of x = 0 the cart creeps at 0.1 per frame; elsewhere it moves by
                        // speed.
                        if(vagonetka.transform.position.x < 0){
                            vagonetka.transform.position -= new Vector3(0.1f, 0, 0);
                        }
                        else{
                        vagonetka.transform.position -= new Vector3(speed, 0, 0);
                        }
                        MoveWheelLeft();
                        // sum is paid in on the first return frame and then zeroed, so later
                        // frames add nothing; the money label is destroyed at the same time.
                        vagonetka.GetComponent<Vagonetka>().baks += sum;
                        sum = 0;
                        Destroy(many);
                    }
                }
            }

        }
        // At the sale point, one ore type is priced per frame, in the order ugol, med, iron. The
        // block repeats on each frame the cart stays at x >= 11. For example, 2 ugol and 4 med add
        // 2 on one frame and 12 on the next, for a sum of 14.
        if(vagonetka.transform.position.x >= 11){
            for(int i = vagonetka.GetComponent<Vagonetka>().ruds.Count - 1; i >= 0; i--){
                Destroy(vagonetka.GetComponent<Vagonetka>().ruds[i]);
            }
            vagonetka.GetComponent<Vagonetka>().ruds.Clear();
            if(vagonetka.GetComponent<Vagonetka>().ugol > 0){
               sum += vagonetka.GetComponent<Vagonetka>().ugol;
               vagonetka.GetComponent<Vagonetka>().ugol = 0;
            }
            else if(vagonetka.GetComponent<Vagonetka>().med > 0){
                sum += 3 * vagonetka.GetComponent<Vagonetka>().med;
                vagonetka.GetComponent<Vagonetka>().med = 0;
            }
            else if(vagonetka.GetComponent<Vagonetka>().iron > 0){
                sum += 7 * vagonetka.GetComponent<Vagonetka>().iron;
                vagonetka.GetComponent<Vagonetka>().iron = 0;
            }
            vagonetka.GetComponent<Vagonetka>().bag = 0;
                // One label instance is reused while sum grows, and its child Moneys text shows
                // the running total.
                if(many == null){
                many = Instantiate(mony, new Vector3(0,0,-10), Quaternion.identity);
                }
                GameObject.Find(many.name + "/Moneys").GetComponent<Text>().text = sum.ToString();
        }
        
       
        // Each forward frame resets time to 2, so the return countdown starts when the cart stops.
        if(IsClick && vagonetka.transform.position.x < 11){
            time = 2;
            vagonetka.transform.position += new Vector3(speed, 0, 0);
            MoveWheelRight();
        }
        else{
            // Every frame without forward movement clears IsClick and resets the lights to red,
            // including the first frame at x >= 11.
            time -= Time.deltaTime;
            IsClick = false;
            Swetofor.sprite = red;
            GREEN.SetActive(false);
            RED.SetActive(true);
        }
    }
    // ф-я вращения колес вправо
    void MoveWheelRight(){
        // speedW is degrees of z rotation per frame; moving right turns the wheels by -speedW and
        // moving left by +speedW.
        rightWheel.rotation *= Quaternion.Euler(new Vector3(0,0,-speedW));
        leftWheel.rotation *= Quaternion.Euler(new Vector3(0,0,-speedW));
    }
    // ф-я вращения колес влево
    void MoveWheelLeft(){
        rightWheel.rotation *= Quaternion.Euler(new Vector3(0,0,speedW));
        leftWheel.rotation *= Quaternion.Euler(new Vector3(0,0,speedW));
    }
}
