/*
 * Rolls the attached block a quarter turn over one of its bottom edges each time an arrow key is
 * pressed. It does this by childing the block to a pivot object placed on that edge and rotating
 * the pivot. Update reads the keys and maps each arrow to a world direction according to the
 * direction setting. It then starts FlopTheBlock and locks input through canMove, which wait
 * unlocks once a roll's duration has passed. FlopTheBlock relies on WhatsDown to find which local
 * axis currently points at the ground.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class move : MonoBehaviour
{
    /// <summary>
    /// Empty object created in Start that serves as the rotation pivot; the block is childed to it
    /// during each roll.
    /// </summary>
    Transform parent;
    /// <summary>
    /// The six local axes WhatsDown tests, in this order.
    /// </summary>
    Vector3[] dirs = new Vector3[]{Vector3.up,Vector3.down,Vector3.left,Vector3.right,Vector3.forward,Vector3.back};
    public float speed = 90f;
    /// <summary>
    /// 0 lets an arrow key start a roll; 1 blocks further rolls until wait resets it.
    /// </summary>
    public int canMove = 0;
    /// <summary>
    /// Ranges 1 to 4. Setting 3 reverses the arrow mapping of 1, and 4 reverses that of 2, so Left
    /// rolls left in 1 but right in 3.
    /// </summary>
    public int direction = 1;
    public void Start() => parent = new GameObject().transform;
    public void Update()
    {
        // E steps the setting 1→2→3→4, then wraps back to 1.
        if(Input.GetKeyDown(KeyCode.E)){
            if(direction == 4){
                direction = 1;
            } else {
                direction++;
            }
        }
        if(Input.GetKeyDown(KeyCode.LeftArrow)&&canMove==0&&direction==1){
            StartCoroutine(FlopTheBlock(Vector3.left));
            canMove = 1;
            // Re-enables input once a full flop at the current speed has ended.
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.RightArrow)&&canMove==0&&direction==1){
            StartCoroutine(FlopTheBlock(Vector3.right));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.UpArrow)&&canMove==0&&direction==1){
            StartCoroutine(FlopTheBlock(Vector3.forward));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.DownArrow)&&canMove==0&&direction==1){
            StartCoroutine(FlopTheBlock(Vector3.back));
            canMove = 1;
            StartCoroutine(wait());
        } else if(Input.GetKeyDown(KeyCode.LeftArrow)&&canMove==0&&direction==2){
            StartCoroutine(FlopTheBlock(Vector3.forward));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.RightArrow)&&canMove==0&&direction==2){
            StartCoroutine(FlopTheBlock(Vector3.back));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.UpArrow)&&canMove==0&&direction==2){
            StartCoroutine(FlopTheBlock(Vector3.right));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.DownArrow)&&canMove==0&&direction==2){
            StartCoroutine(FlopTheBlock(Vector3.left));
            canMove = 1;
            StartCoroutine(wait());
        } else if(Input.GetKeyDown(KeyCode.LeftArrow)&&canMove==0&&direction==3){
            StartCoroutine(FlopTheBlock(Vector3.right));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.RightArrow)&&canMove==0&&direction==3){
            StartCoroutine(FlopTheBlock(Vector3.left));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.UpArrow)&&canMove==0&&direction==3){
            StartCoroutine(FlopTheBlock(Vector3.back));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.DownArrow)&&canMove==0&&direction==3){
            StartCoroutine(FlopTheBlock(Vector3.forward));
            canMove = 1;
            StartCoroutine(wait());
        } else if(Input.GetKeyDown(KeyCode.LeftArrow)&&canMove==0&&direction==4){
            StartCoroutine(FlopTheBlock(Vector3.back));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.RightArrow)&&canMove==0&&direction==4){
            StartCoroutine(FlopTheBlock(Vector3.forward));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.UpArrow)&&canMove==0&&direction==4){
            StartCoroutine(FlopTheBlock(Vector3.left));
            canMove = 1;
            StartCoroutine(wait());
        } else if (Input.GetKeyDown(KeyCode.DownArrow)&&canMove==0&&direction==4){
            StartCoroutine(FlopTheBlock(Vector3.right));
            canMove = 1;
            StartCoroutine(wait());
        }
    }
    public IEnumerator wait(){
        // RotateTowards turns speed degrees per second and a roll covers 90 degrees, so this
        // equals one roll: 1 second at the default 90.
        yield return new WaitForSeconds(90f / speed);
        canMove = 0;
    }
    public IEnumerator FlopTheBlock(Vector3 direction)
    {
    	// Inside this method, direction is the world-space parameter, not the field.
    	Vector3 down = WhatsDown();
    	Vector3 dir = transform.InverseTransformDirection (direction);
		// Local point half a unit toward the roll and half a unit down, which is the middle of the
		// leading bottom edge on a unit cube.
		Vector3 pos = dir * 0.5f + down * 0.5f;
		pos = transform.TransformPoint (pos);
		// For a roll to the right, Cross((0,-1,0),(1,0,0)) = (0,0,1), which runs along that edge.
		Vector3 axis = Vector3.Cross (Vector3.down, direction);
		// Detaching first lets the pivot be reset and moved without dragging the block.
		// Reattaching keeps the block's world pose, so turning the pivot swings the block about
		// the edge.
		transform.parent = null;
		parent.rotation = Quaternion.identity;
		parent.position = pos;
		transform.parent = parent;
		Quaternion qTo = Quaternion.AngleAxis (-90f, axis);
		// RotateTowards lands exactly on qTo once it is within one step, which ends the loop.
		while (parent.rotation != qTo) {
			parent.rotation = Quaternion.RotateTowards (parent.rotation, qTo, speed * Time.deltaTime);
			yield return null;
        }
    }
    public Vector3 WhatsDown()
	{	
		// A dot above 0.9 means the local axis lies within about 26 degrees of world down.
		for (int i = 0; i < dirs.Length; i++)
			if (Vector3.Dot (transform.TransformDirection (dirs [i]), Vector3.down) > 0.9f){
				return dirs [i];
		}
		// If no axis is near down, this returns a zero vector, so the pivot is offset only along
		// the roll direction.
		return new Vector3 ();
	}
}
