/*
 * Turns this object around the player about the vertical axis in timed turns started from the
 * TurnLeft and TurnRight buttons, and toggles a zoom animation. RotateLeft and RotateRight only
 * set a request. FixedUpdate starts a turn once the shared timer has run out, so a request made
 * mid-turn waits until then.
 */
using UnityEngine;
using UnityEngine.UI;

public class rotateAround : MonoBehaviour {
  public Transform player;

  private Vector3 pos;

  public Transform center;
  public Vector3 desiredPosition;
  public bool zoom = false;
  public bool rotatingLeft = false;
  public bool rotatingRight = false;
  public bool rotateLeft = false;
  public bool rotateRight = false;

  public Vector3 axis = Vector3.up;

  public float radius = 2f;

  public float radiusSpeed = 0.5f;

    public float rotationSpeed = 160f;

  public float timer = 0;
  private float t = .01f;

 void Start() {
        // Places the object at radius from center along its current direction, using the radius
        // from before it is set to 10.
        transform.position = (transform.position - center.position).normalized * radius + center.position;

        radius = 10;

    }
 
  public void RotateLeft(){
    rotateLeft = true;


  }

  public void RotateRight(){
    
    rotateRight = true;

  }

  public void Zoom(){
    if (!zoom) {
    zoom = true;
      GetComponent<Animator> ().SetBool("easeOut", true);
      GetComponent<Animator> ().SetBool("easeIn", false);

    } else {
     zoom = false;
      GetComponent<Animator> ().SetBool("easeOut", false);
      GetComponent<Animator> ().SetBool("easeIn", true);
    }


  }

 void FixedUpdate () {
     if (rotateLeft == true) {
       if (timer <= 0) {
         timer = 0.84f;
         rotateLeft = false;
           rotatingLeft = true;
       }

     }


     // The step angle grows with t, which rises by one per fixed step, so the turn speeds up; at a
     // 0.02 s step, about 42 steps run. The button stays disabled until timer drops below zero,
     // when t resets so the next turn starts slowly.
     if (timer > 0 && rotatingLeft == true) {
         GameObject.Find("TurnLeft").GetComponent<Button>().interactable = false;
       transform.RotateAround(player.transform.position, Vector3.up, 4.981f*t*Time.deltaTime);
       timer -= Time.deltaTime;
       t++;

       if (timer < 0) {
         t = .01f;
         rotatingLeft = false;
           GameObject.Find("TurnLeft").GetComponent<Button>().interactable = true;
       }

     }


     if (rotateRight == true) {
       if (timer <= 0) {
         timer = 0.84f;
         rotateRight = false;
       rotatingRight = true;
       }

     }

     if (timer > 0 && rotatingRight == true) {
         GameObject.Find("TurnRight").GetComponent<Button>().interactable = false;
       transform.RotateAround(player.transform.position, Vector3.up, -4.981f*t*Time.deltaTime);
       timer -= Time.deltaTime;
       t++;

       if (timer < 0) {
         t = .01f;
        rotatingRight = false;
           GameObject.Find("TurnRight").GetComponent<Button>().interactable = true;
       }

     }


 }
}
