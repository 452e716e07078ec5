/*
 * Rolls the object across a unit grid one 90-degree tip at a time, driven either by on-screen
 * button methods or by keyboard arrows read each frame. Update turns an input into a world
 * direction using the current facing value 1 to 4 and a permission flag on the attached
 * Constraints component, then starts the Flip coroutine. Flip pivots the object around its bottom
 * edge by parenting it to a helper transform, turns that helper over several frames, then snaps
 * the position to whole numbers and plays dust and sound. At the end of every Update the button
 * flags and Constraints permissions are cleared, so both must be set again before the next frame
 * for a move to start.
 */
using UnityEngine;
using System.Collections;

public class Move_mobile : MonoBehaviour {

	/// <summary>
	/// Helper pivot created in Start; Flip places it on the rolling edge and rotates it with this
	/// object as its child, so Start must have run before any Flip.
	/// </summary>
	Transform parent;
	
	Vector3 down;
	Vector3 dir;
	Vector3 pos;
	Vector3 axis;

	/// <summary>
	/// Rotation rate in degrees per second for Flip; at 90, one roll of 90 degrees takes about one
	/// second.
	/// </summary>
	public float speed = 90f;
	public bool canMove = false;
	/// <summary>
	/// Facing index kept in the range 1 to 4 and wrapped at both ends; it changes which world
	/// direction each button maps to, for example ArrowLeft rolls left at 1, back at 2, right at 3
	/// and forward at 4.
	/// </summary>
	public int direction  = 1;

	public float secsToNext = 0f;
	public float secsRate = 0.5f;

	/// <summary>
	/// Only this coroutine is delayed; StartCoroutine returns at once, so the Update code that
	/// starts it carries on in the same frame.
	/// </summary>
	IEnumerator wait(float seconds){
		yield return new WaitForSeconds(seconds);
	}

	/// <summary>
	/// The six local axes that WhatsDown tests.
	/// </summary>
	Vector3[] dirs = new Vector3[] {Vector3.up, Vector3.down, Vector3.left, Vector3.right, Vector3.forward, Vector3.back};
	Vector3 dirsFinal;

	
	Quaternion qTo;

	/// <summary>
	/// Returns the local axis that currently points to world down, found by transforming each local
	/// axis to world space.
	/// </summary>
	Vector3 WhatsDown(){

		for (int i = 0; i < dirs.Length; i++){

			// A dot product above 0.9 means the axis lies within about 26 degrees of straight
			// down; if no axis passes, dirsFinal keeps the result of the previous call.
			if(Vector3.Dot(transform.TransformDirection(dirs[i]), Vector3.down) > 0.9){
				dirsFinal = dirs[i];
			}
		}
		return dirsFinal;
	}


	IEnumerator Flip(Vector3 direction){
		
		down = WhatsDown();
		Vector3 newWhatsDown = transform.InverseTransformDirection(direction);
		// Half of the local down axis plus half of the roll direction gives the midpoint of the
		// bottom edge on the side of travel for a unit cube; with local down (0,-1,0) and a roll
		// along local (0,0,1) the anchor is (0,-0.5,0.5).
		Vector3 newAnchor = newWhatsDown * 0.5f + down * 0.5f;
		newAnchor = transform.TransformPoint(newAnchor);
		// The axis is perpendicular to both world down and the roll direction; for Vector3.forward
		// the cross product is (-1,0,0), and the -90 degree turn about it tips the top of the
		// object forward.
		Vector3 axis = Vector3.Cross(Vector3.down, direction);
		// The object is detached before the helper is reset and moved so it keeps its world pose,
		// then reattached so it follows the helper's rotation around the anchor.
		transform.parent = null;
		parent.rotation = Quaternion.identity;
		parent.position = newAnchor;
		transform.parent = parent;
		qTo = Quaternion.AngleAxis(-90f, axis);
		

		// Each frame turns the helper by at most speed times the frame time toward the target; the
		// final step lands on the target, which ends the loop.
		while(parent.rotation != qTo){

			parent.rotation = Quaternion.RotateTowards(parent.rotation, qTo, speed * Time.deltaTime);
		
			yield return new WaitForEndOfFrame();
		}

		if(parent.rotation == qTo){

			transform.parent = null;
			// Rounding each coordinate puts the object back on the integer grid and removes small
			// drift left by the frame-by-frame rotation.
			transform.position = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z));
			
			// Objects named DustParticle and GameManager must exist in the scene with these
			// components, or GameObject.Find returns null and these calls throw.
			GameObject.Find("DustParticle").GetComponent<ParticleSystem>().Clear();
			GameObject.Find("DustParticle").GetComponent<ParticleSystem>().Emit(20);
			GameObject.Find("GameManager").GetComponent<AudioSource>().Play();
			isMoving = false;
		}
	}

	// Use this for initialization
	void Start () {

		// Creates the empty pivot object that Flip uses.
		parent = new GameObject("Playere").transform;
	}
	
	/// <summary>
	/// Turns the facing one step down, wrapping from 1 to 4.
	/// </summary>
	public void DirectionToLeft() {

		if (direction == 1)
			direction = 4;
		else
			direction--;
	}
	/// <summary>
	/// Turns the facing one step up, wrapping from 4 to 1; the E key does the same in Update.
	/// </summary>
	public void DirectionToRight() {

		if (direction == 4)
			direction = 1;
		else
			direction++;
	}

	/// <summary>
	/// Clears all four movement permissions and all four button flags; Update calls it after a
	/// started flip and again at the end of every frame.
	/// </summary>
	public void ResetConstraints() {
		gameObject.GetComponent<Constraints>().canMoveLeft = false;
		gameObject.GetComponent<Constraints>().canMoveRight = false;
		gameObject.GetComponent<Constraints>().canMoveForward = false;
		gameObject.GetComponent<Constraints>().canMoveBackward = false;
		arrowDown = false;
		arrowUp = false;
		arrowLeft = false;
		arrowRight = false;
	}
	/// <summary>
	/// Set by each button branch so that later button branches in the same frame are skipped, and
	/// cleared both when Flip finishes and at the end of Update.
	/// </summary>
	public bool isMoving = false;
	public bool arrowDown = false;
	public bool arrowUp = false;
	public bool arrowLeft = false;
	public bool arrowRight = false;

	Vector2 firstPressPos = default(Vector2);
	Vector2 secondPressPos = default(Vector2);
	Vector2 currentSwipe = default(Vector2);
	Touch initialTouch = new Touch();
	float distance = 0f;
	bool hasSwiped = false;  
 	 float deltaX = 0f;
	float deltaY = 0f;
	bool swipedSideways = false;
	/// <summary>
	/// Button handlers only raise a flag; the next Update acts on it and then clears it, so a press
	/// that finds no permitted move is dropped.
	/// </summary>
	public void ArrowDown(){
		arrowDown = true;
	}
	public void ArrowUp(){
		arrowUp = true;
	}
	public void ArrowLeft(){
		arrowLeft = true;
	}
	public void ArrowRight(){
		arrowRight = true;
	}

	// Update is called once per frame
	void Update () {
		
			if (Input.GetKeyDown(KeyCode.E) ) {
				if (direction == 4)
					direction = 1;
				else
					direction++;
			}


			// Only the check whose facing value matches can start a flip; arrowDown means world
			// back at facing 1, right at 2, forward at 3 and left at 4.
			if (arrowDown == true && isMoving == false) {/// forward
				
				isMoving = true;
				
				if (direction == 1 && gameObject.GetComponent<Constraints>().canMoveBackward == true) {
					StartCoroutine (Flip (Vector3.back));
					ResetConstraints ();
				} else
					arrowDown = false;

				if (direction == 2 && gameObject.GetComponent<Constraints>().canMoveRight == true) {
						StartCoroutine (Flip (Vector3.right));
					ResetConstraints ();
					} else
						arrowDown = false;

				if (direction == 3 && gameObject.GetComponent<Constraints>().canMoveForward == true) {
							StartCoroutine (Flip (Vector3.forward));
					ResetConstraints ();
						} else
							arrowDown = false;

                if (direction == 4 && gameObject.GetComponent<Constraints>().canMoveLeft == true) {
								StartCoroutine (Flip (Vector3.left));
					ResetConstraints ();
							} else
								arrowDown = false;
			}

			// arrowUp is the reverse of arrowDown: forward at 1, left at 2, back at 3, right at 4.
			if (arrowUp == true && isMoving == false) { // back

				isMoving = true;
				
				if (direction == 1 && gameObject.GetComponent<Constraints>().canMoveForward == true ) {
					StartCoroutine (Flip (Vector3.forward));
					StartCoroutine(wait(0.3f));
					ResetConstraints ();
				} else
					arrowUp = false;
				
				if (direction == 2 && gameObject.GetComponent<Constraints>().canMoveLeft == true ) {	
						StartCoroutine (Flip (Vector3.left));
					StartCoroutine(wait(0.3f));
					ResetConstraints ();
					}
				if (direction == 3 && gameObject.GetComponent<Constraints>().canMoveBackward == true ) {
							StartCoroutine (Flip (Vector3.back));
					StartCoroutine(wait(0.3f));
					ResetConstraints ();
						}
				if (direction == 4 && gameObject.GetComponent<Constraints>().canMoveRight == true ) {
								StartCoroutine (Flip (Vector3.right));
					StartCoroutine(wait(0.3f));
					ResetConstraints ();
							}
			}
	
				if (arrowLeft == true && isMoving == false) { // left

					isMoving = true;
				
					if (direction == 1 && gameObject.GetComponent<Constraints>().canMoveLeft == true) {
						StartCoroutine (Flip (Vector3.left));
						StartCoroutine(wait(0.3f));
						ResetConstraints ();
					} else
						arrowLeft = false;
				
					if (direction == 2 && gameObject.GetComponent<Constraints>().canMoveBackward == true) {	
							StartCoroutine (Flip (Vector3.back));
							StartCoroutine(wait(0.3f));
							ResetConstraints ();
						}
					if (direction == 3 && gameObject.GetComponent<Constraints>().canMoveRight == true) {
								StartCoroutine (Flip (Vector3.right));
								StartCoroutine(wait(0.3f));
								ResetConstraints ();
							}

					if (direction == 4 && gameObject.GetComponent<Constraints>().canMoveForward == true) {
									StartCoroutine (Flip (Vector3.forward));
									StartCoroutine(wait(0.3f));
									ResetConstraints ();
								}
				}
				

				// arrowRight rolls right at facing 1, forward at 2, left at 3 and back at 4.
				if (arrowRight == true && isMoving == false) { // right

					isMoving = true;
				
					if (direction == 1 && gameObject.GetComponent<Constraints>().canMoveRight == true) {
						StartCoroutine (Flip (Vector3.right));
					StartCoroutine(wait(0.3f));
						ResetConstraints ();
					} else
						arrowRight = false;
				
					if (direction == 2 && gameObject.GetComponent<Constraints>().canMoveForward == true) {	
							StartCoroutine (Flip (Vector3.forward));
						StartCoroutine(wait(0.3f));
						ResetConstraints ();
						}
					if (direction == 3 && gameObject.GetComponent<Constraints>().canMoveLeft == true) {
								StartCoroutine (Flip (Vector3.left));
					StartCoroutine(wait(0.3f));
						ResetConstraints ();
							}

					if (direction == 4 && gameObject.GetComponent<Constraints>().canMoveBackward == true) {
									StartCoroutine (Flip (Vector3.back));
					StartCoroutine(wait(0.3f));
						ResetConstraints ();
								}
				}


//UNITY KEYS 


			if (Input.GetKeyDown( KeyCode.LeftArrow ) && direction == 1 && gameObject.GetComponent<Constraints>().canMoveLeft == true) {

					// Keys are read in one else-if chain, so at most one key flip starts per
					// frame; at facing 1 the arrows map straight to world left, right, forward and
					// back and are gated by Constraints.
					StartCoroutine (Flip (Vector3.left));
					StartCoroutine(wait(0.3f));
					ResetConstraints();

			} else if (Input.GetKeyDown( KeyCode.RightArrow) && direction == 1 && gameObject.GetComponent<Constraints>().canMoveRight == true) {

					StartCoroutine (Flip (Vector3.right));
					StartCoroutine(wait(0.3f));
					ResetConstraints();

			} else if (Input.GetKeyDown( KeyCode.UpArrow) && direction == 1 && gameObject.GetComponent<Constraints>().canMoveForward == true) {

					StartCoroutine (Flip (Vector3.forward));
					StartCoroutine(wait(0.3f));
					ResetConstraints();

			} else if (Input.GetKeyDown( KeyCode.DownArrow) && direction == 1 && gameObject.GetComponent<Constraints>().canMoveBackward == true) {

					StartCoroutine (Flip (Vector3.back));
					StartCoroutine(wait(0.3f));
					ResetConstraints();

			} else if (Input.GetKeyDown( KeyCode.LeftArrow) && canMove == true && direction == 2) {

					// For facings 2 to 4 the keys are gated by canMove instead of Constraints and
					// use their own mapping; here LeftArrow at facing 2 rolls forward.
					StartCoroutine (Flip (Vector3.forward));
					StartCoroutine(wait(0.25f));
				
			} else if (Input.GetKeyDown( KeyCode.RightArrow) && canMove == true && direction == 2) {
					
					StartCoroutine (Flip (Vector3.back));
					StartCoroutine(wait(0.25f));
				
			} else if (Input.GetKeyDown( KeyCode.UpArrow) && canMove == true && direction == 2) {
					
					StartCoroutine (Flip (Vector3.right));
					StartCoroutine(wait(0.25f));
				
			} else if (Input.GetKeyDown( KeyCode.DownArrow) && canMove == true && direction == 2) {
					
					StartCoroutine (Flip (Vector3.left));
					// Clearing canMove blocks further key flips at facings 2 to 4 until it is set
					// true again.
					canMove = false;
					StartCoroutine(wait(0.25f));

			} else if (Input.GetKeyDown( KeyCode.LeftArrow) && canMove == true && direction == 3) {

					StartCoroutine (Flip (Vector3.right));
					canMove = false;
					StartCoroutine(wait(0.25f));
			} else if (Input.GetKeyDown( KeyCode.RightArrow) && canMove == true && direction == 3) {

					StartCoroutine (Flip (Vector3.left));
					canMove = false;
					StartCoroutine(wait(0.25f));

			} else if (Input.GetKeyDown( KeyCode.UpArrow) && canMove == true && direction == 3) {
					
					StartCoroutine (Flip (Vector3.back));
					canMove = false;
					StartCoroutine(wait(0.25f));

			} else if (Input.GetKeyDown( KeyCode.DownArrow) && canMove == true && direction == 3) {
					
					StartCoroutine (Flip (Vector3.forward));
					canMove = false;
					StartCoroutine(wait(0.25f));

			} else if (Input.GetKeyDown( KeyCode.LeftArrow) && canMove == true && direction == 4) {

					StartCoroutine (Flip (Vector3.back));
					canMove = false;
					StartCoroutine(wait(0.25f));
			} else if (Input.GetKeyDown( KeyCode.RightArrow) && canMove == true && direction == 4) {

					StartCoroutine (Flip (Vector3.forward));
					canMove = false;
					StartCoroutine(wait(0.25f));

			} else if (Input.GetKeyDown( KeyCode.UpArrow) && canMove == true && direction == 4) {

					StartCoroutine (Flip (Vector3.left));
					canMove = false;
					StartCoroutine(wait(0.25f));

			} else if (Input.GetKeyDown( KeyCode.DownArrow) && canMove == true && direction == 4) {

					StartCoroutine (Flip (Vector3.right));
					canMove = false;
					StartCoroutine(wait(0.25f));

			} 

			// Runs every frame after the button and key checks, so the moving flag and permissions
			// set here last only until the next frame, regardless of any flip still in progress.
			isMoving = false;
			ResetConstraints();
	}
}
