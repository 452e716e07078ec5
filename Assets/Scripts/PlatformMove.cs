/*
 * Drives up to five moving platforms, found each frame by the names Platform1 to Platform5, along
 * routes of two or three waypoints held in p1 to p5. When a platform sits on a waypoint, Update
 * clears that arrival's flag, records the travel direction and starts Wait, which after one second
 * sets the flag for the next waypoint. Later frames step the platform toward the flagged target
 * with MoveTowards at that platform's speed. A route whose third waypoint is the zero vector
 * shuttles between its first two points; otherwise it runs first, second, third, second, first and
 * repeats. Each frame the object named Player is parented to a platform it stands exactly one unit
 * above, or unparented while the Canvas animator's ResetLevel bool is true.
 */
using UnityEngine;
using System.Collections;

public class PlatformMove : MonoBehaviour {

    /// <summary>
    /// Speeds in world units per second for platforms one to five. Update multiplies each by
    /// Time.deltaTime to get that frame's MoveTowards step, so a speed of 5 at 50 frames per second
    /// moves 0.1 units a frame.
    /// </summary>
    public float speed1 = 5.0f;
    public float speed2 = 5.0f;
    public float speed3 = 5.0f;
    public float speed4 = 5.0f;
    public float speed5 = 5.0f;

    /// <summary>
    /// Target flags, one trio per platform: First, Second and Third name the waypoint being headed
    /// for, and the suffix 2 to 5 picks the platform. Wait sets them. Update clears a flag on
    /// arrival, and while one flag of a trio is set it clears the other two.
    /// </summary>
    public bool movingToSecond = false;
    public bool movingToFirst = false;
    public bool movingToThird = false;

    public bool movingToSecond2 = false;
    public bool movingToFirst2 = false;
    public bool movingToThird2 = false;

    public bool movingToSecond3 = false;
    public bool movingToFirst3 = false;
    public bool movingToThird3 = false;

    public bool movingToSecond4 = false;
    public bool movingToFirst4 = false;
    public bool movingToThird4 = false;

    public bool movingToSecond5 = false;
    public bool movingToFirst5 = false;
    public bool movingToThird5 = false;

    /// <summary>
    /// Waypoints for each platform as world positions. If index 2 equals the zero vector, the route
    /// has only two points, so a third waypoint cannot sit at the world origin.
    /// </summary>
    public Vector3[] p1 = new Vector3[3];
    public Vector3[] p2 = new Vector3[3];
    public Vector3[] p3 = new Vector3[3];
    public Vector3[] p4 = new Vector3[3];
    public Vector3[] p5 = new Vector3[3];

    /// <summary>
    /// On a three-point route this is 0 while heading out from the first point and 1 while coming
    /// back from the third. At the middle waypoint it decides whether the next target is the third
    /// point or the first. On two-point routes it is set but not read.
    /// </summary>
    public int direction = 0;
    public int direction2 = 0;
    public int direction3 = 0;
    public int direction4 = 0;
    public int direction5 = 0;

    /// <summary>
    /// Found by name in Start and compared each frame with platform positions to decide parenting.
    /// </summary>
    GameObject player;
    public GameObject playere;

    /// <summary>
    /// Copied from each platform's current x and z on every frame its object exists.
    /// </summary>
    public float zPos1;
    public float xPos1;
    public float zPos2;
    public float xPos2;
    public float zPos3;
    public float xPos3;
    public float zPos4;
    public float xPos4;
    public float zPos5;
    public float xPos5;

    Transform pt1;
    Transform pt2;
    Transform pt3;
    Transform pt4;
    Transform pt5;

    /// <summary>
    /// Yields frame by frame until the summed deltaTime reaches duration, then sets one target flag
    /// chosen by point. Codes come in threes per platform: 3k-2 means the first, 3k-1 the second
    /// and 3k the third waypoint of platform k, so 8 sets movingToSecond3. The loop yields at least
    /// once, and a point outside 1 to 15 sets nothing.
    /// </summary>
    public IEnumerator Wait(float duration,int point)
    {
        for (float timer = 0; timer < duration; timer += Time.deltaTime)
            yield return new WaitForEndOfFrame();

        if (point == 1)
        {
            movingToFirst = true;
        }
        if (point == 2)
        {
            movingToSecond = true;
        }
        if (point == 3)
        {
            movingToThird = true;
        }

        // Codes 4 to 6 belong to Platform2.
        if (point == 4)
        {
            movingToFirst2 = true;
        }
        if (point == 5)
        {
            movingToSecond2 = true;
        }
        if (point == 6)
        {
            movingToThird2 = true;
        }

        // Codes 7 to 9 belong to Platform3.
        if (point == 7)
        {
            movingToFirst3 = true;
        }
        if (point == 8)
        {
            movingToSecond3 = true;
        }
        if (point == 9)
        {
            movingToThird3 = true;
        }

        // Codes 10 to 12 belong to Platform4.
        if (point == 10)
        {
            movingToFirst4 = true;
        }
        if (point == 11)
        {
            movingToSecond4 = true;
        }
        if (point == 12)
        {
            movingToThird4 = true;
        }

        // Codes 13 to 15 belong to Platform5.
        if (point == 13)
        {
            movingToFirst5 = true;
        }
        if (point == 14)
        {
            movingToSecond5 = true;
        }
        if (point == 15)
        {
            movingToThird5 = true;
        }
    }

    /// <summary>
    /// Every platform block in Update reads player, so an object named Player must exist when Start
    /// runs.
    /// </summary>
    void Start()
    {

        player = GameObject.Find("Player");
        playere = GameObject.Find("Playere");
    }
    /// <summary>
    /// Each of the five blocks repeats the same steps for its own platform and runs only when
    /// GameObject.Find locates that name this frame, so a scene can hold any subset of them.
    /// </summary>
    void Update () {

        if (GameObject.Find("Platform1") != null)
        {
            zPos1 = GameObject.Find("Platform1").transform.position.z;
            xPos1 = GameObject.Find("Platform1").transform.position.x;
            // Two-point route: arriving at the first point queues code 2, a move to the second,
            // and arriving at the second queues code 1, a move back.
            if (p1[2] == new Vector3(0.0f, 0.0f, 0.0f))
            {
                // Unity's Vector3 == compares approximately, and MoveTowards lands exactly on its
                // target once within one step, so arrival is detected on the frame the platform
                // reaches the point. This branch runs again, starting another Wait, on each frame
                // the platform rests there.
                if (GameObject.Find("Platform1").transform.position == p1[0])
                {
                    direction = 0;
                    movingToFirst = false;
                    StartCoroutine(Wait(1f, 2));
                }
                if (GameObject.Find("Platform1").transform.position == p1[1])
                {
                    direction = 1;
                    movingToSecond = false;
                    StartCoroutine(Wait(1f, 1));
                }
            }
            else if (p1[2] != new Vector3(0.0f, 0.0f, 0.0f))
            {
                // Three-point cycle traced from the first point: direction 0 and code 2 send it to
                // the second point. There, direction 0 picks code 3 for the third point. At the
                // third, direction becomes 1 and code 2 returns it to the second. There, direction
                // 1 picks code 1, and back at the first point the cycle restarts.
                if (GameObject.Find("Platform1").transform.position == p1[0])
                {
                    direction = 0;
                    StartCoroutine(Wait(1f, 2));
                    movingToFirst = false;
                }
                if (GameObject.Find("Platform1").transform.position == p1[1] && direction == 0)
                {
                    StartCoroutine(Wait(1f, 3));
                    movingToSecond = false;
                }
                if (GameObject.Find("Platform1").transform.position == p1[1] && direction == 1)
                {
                    StartCoroutine(Wait(1f, 1));
                    movingToSecond = false;
                }
                if (GameObject.Find("Platform1").transform.position == p1[2])
                {
                    direction = 1;
                    StartCoroutine(Wait(1f, 2));
                    movingToThird = false;
                }
            }
            // Only one target applies per frame: Second wins, then First, then Third, because each
            // branch clears the other two flags before moving.
            float step = speed1 * Time.deltaTime;
            if (movingToSecond == true)
            {
                movingToFirst = false;
                movingToThird = false;
                GameObject.Find("Platform1").transform.position = Vector3.MoveTowards(GameObject.Find("Platform1").transform.position, p1[1], step);
            }
            if (movingToFirst == true)
            {
                movingToSecond = false;
                movingToThird = false;
                GameObject.Find("Platform1").transform.position = Vector3.MoveTowards(GameObject.Find("Platform1").transform.position, p1[0], step);
            }
            if (movingToThird == true)
            {
                movingToFirst = false;
                movingToSecond = false;
                GameObject.Find("Platform1").transform.position = Vector3.MoveTowards(GameObject.Find("Platform1").transform.position, p1[2], step);
            }
            // Riding check: the player must sit exactly one unit above the platform's pivot. While
            // ResetLevel on the Canvas animator is false, the player becomes a child and is
            // carried by the moves above. Once it is true, the player is detached. This needs an
            // object named Canvas with an Animator.
            if (player.transform.position == GameObject.Find("Platform1").transform.position + new Vector3(0f,1f,0f))
            {
                if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == false)
                    player.transform.SetParent(GameObject.Find("Platform1").transform);
                else if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == true)
                    player.transform.SetParent(null);
            }
        }

        // Same steps as Platform1, using p2, speed2, direction2 and the flags with suffix 2. Its
        // Wait codes are 4 for the first, 5 for the second and 6 for the third point.
        if (GameObject.Find("Platform2") != null)
        {

            zPos2 = GameObject.Find("Platform2").transform.position.z;
            xPos2 = GameObject.Find("Platform2").transform.position.x;
            // Two-point route: code 5 from the first point, code 4 from the second.
            if (p2[2] == new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (GameObject.Find("Platform2").transform.position == p2[0])
                {
                    direction2 = 0;
                    movingToFirst2 = false;
                    StartCoroutine(Wait(1f, 5));
                }
                if (GameObject.Find("Platform2").transform.position == p2[1])
                {
                    direction2 = 1;
                    movingToSecond2 = false;
                    StartCoroutine(Wait(1f, 4));
                }
            }
            else if (p2[2] != new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (GameObject.Find("Platform2").transform.position == p2[0])
                {
                    direction2 = 0;
                    StartCoroutine(Wait(1f, 5));
                    movingToFirst2 = false;
                }
                // At the middle point, direction2 picks code 6 onward to the third point or code 4
                // back to the first.
                if (GameObject.Find("Platform2").transform.position == p2[1] && direction2 == 0)
                {
                    StartCoroutine(Wait(1f, 6));
                    movingToSecond2 = false;
                }
                if (GameObject.Find("Platform2").transform.position == p2[1] && direction2 == 1)
                {
                    StartCoroutine(Wait(1f, 4));
                    movingToSecond2 = false;
                }
                if (GameObject.Find("Platform2").transform.position == p2[2])
                {
                    direction2 = 1;
                    StartCoroutine(Wait(1f, 5));
                    movingToThird2 = false;
                }
            }
            // Same priority as Platform1: Second, then First, then Third.
            float step = speed2 * Time.deltaTime;
            if (movingToSecond2 == true)
            {
                movingToFirst2 = false;
                movingToThird2 = false;
                GameObject.Find("Platform2").transform.position = Vector3.MoveTowards(GameObject.Find("Platform2").transform.position, p2[1], step);
            }
            if (movingToFirst2 == true)
            {
                movingToSecond2 = false;
                movingToThird2 = false;
                GameObject.Find("Platform2").transform.position = Vector3.MoveTowards(GameObject.Find("Platform2").transform.position, p2[0], step);
            }
            if (movingToThird2 == true)
            {
                movingToFirst2 = false;
                movingToSecond2 = false;
                GameObject.Find("Platform2").transform.position = Vector3.MoveTowards(GameObject.Find("Platform2").transform.position, p2[2], step);
            }
            // Parents or detaches the player by the same rule as Platform1.
            if (player.transform.position == GameObject.Find("Platform2").transform.position + new Vector3(0f, 1f, 0f))
            {
                if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == false)
                    player.transform.SetParent(GameObject.Find("Platform2").transform);
                else if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == true)
                    player.transform.SetParent(null);
            }
        }

        // Platform3 uses p3, speed3 and direction3; codes 7, 8 and 9 target its first, second and
        // third points.
        if (GameObject.Find("Platform3") != null)
        {
            zPos3 = GameObject.Find("Platform3").transform.position.z;
            xPos3 = GameObject.Find("Platform3").transform.position.x;
            // With no third point, code 8 follows the first point and code 7 follows the second.
            if (p3[2] == new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (GameObject.Find("Platform3").transform.position == p3[0])
                {
                    direction3 = 0;
                    movingToFirst3 = false;
                    StartCoroutine(Wait(1f, 8));
                }
                if (GameObject.Find("Platform3").transform.position == p3[1])
                {
                    direction3 = 1;
                    movingToSecond3 = false;
                    StartCoroutine(Wait(1f, 7));
                }
            }
            else if (p3[2] != new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (GameObject.Find("Platform3").transform.position == p3[0])
                {
                    direction3 = 0;
                    StartCoroutine(Wait(1f, 8));
                    movingToFirst3 = false;
                }
                // Middle point: code 9 outward when direction3 is 0, code 7 back when it is 1.
                if (GameObject.Find("Platform3").transform.position == p3[1] && direction3 == 0)
                {
                    StartCoroutine(Wait(1f, 9));
                    movingToSecond3 = false;
                }
                if (GameObject.Find("Platform3").transform.position == p3[1] && direction3 == 1)
                {
                    StartCoroutine(Wait(1f, 7));
                    movingToSecond3 = false;
                }
                if (GameObject.Find("Platform3").transform.position == p3[2])
                {
                    direction3 = 1;
                    StartCoroutine(Wait(1f, 8));
                    movingToThird3 = false;
                }
            }
            // Step for this frame from speed3, with the same flag priority as above.
            float step = speed3 * Time.deltaTime;
            if (movingToSecond3 == true)
            {
                movingToFirst3 = false;
                movingToThird3 = false;
                GameObject.Find("Platform3").transform.position = Vector3.MoveTowards(GameObject.Find("Platform3").transform.position, p3[1], step);
            }
            if (movingToFirst3 == true)
            {
                movingToSecond3 = false;
                movingToThird3 = false;
                GameObject.Find("Platform3").transform.position = Vector3.MoveTowards(GameObject.Find("Platform3").transform.position, p3[0], step);
            }
            if (movingToThird3 == true)
            {
                movingToFirst3 = false;
                movingToSecond3 = false;
                GameObject.Find("Platform3").transform.position = Vector3.MoveTowards(GameObject.Find("Platform3").transform.position, p3[2], step);
            }
            // Same parenting rule, applied to Platform3.
            if (player.transform.position == GameObject.Find("Platform3").transform.position + new Vector3(0f, 1f, 0f))
            {
                if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == false)
                    player.transform.SetParent(GameObject.Find("Platform3").transform);
                else if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == true)
                    player.transform.SetParent(null);
            }
        }

        // Platform4 uses p4, speed4 and direction4; codes 10, 11 and 12 target its first, second
        // and third points.
        if (GameObject.Find("Platform4") != null)
        {
            zPos4 = GameObject.Find("Platform4").transform.position.z;
            xPos4 = GameObject.Find("Platform4").transform.position.x;
            // With no third point, code 11 follows the first point and code 10 follows the second.
            if (p4[2] == new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (GameObject.Find("Platform4").transform.position == p4[0])
                {
                    direction4 = 0;
                    movingToFirst4 = false;
                    StartCoroutine(Wait(1f, 11));
                }
                if (GameObject.Find("Platform4").transform.position == p4[1])
                {
                    direction4 = 1;
                    movingToSecond4 = false;
                    StartCoroutine(Wait(1f, 10));
                }
            }
            else if (p4[2] != new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (GameObject.Find("Platform4").transform.position == p4[0])
                {
                    direction4 = 0;
                    StartCoroutine(Wait(1f, 11));
                    movingToFirst4 = false;
                }
                // Middle point: code 12 outward when direction4 is 0, code 10 back when it is 1.
                if (GameObject.Find("Platform4").transform.position == p4[1] && direction4 == 0)
                {
                    StartCoroutine(Wait(1f, 12));
                    movingToSecond4 = false;
                }
                if (GameObject.Find("Platform4").transform.position == p4[1] && direction4 == 1)
                {
                    StartCoroutine(Wait(1f, 10));
                    movingToSecond4 = false;
                }
                if (GameObject.Find("Platform4").transform.position == p4[2])
                {
                    direction4 = 1;
                    StartCoroutine(Wait(1f, 11));
                    movingToThird4 = false;
                }
            }
            // Step for this frame from speed4, with the same flag priority as above.
            float step = speed4 * Time.deltaTime;
            if (movingToSecond4 == true)
            {
                movingToFirst4 = false;
                movingToThird4 = false;
                GameObject.Find("Platform4").transform.position = Vector3.MoveTowards(GameObject.Find("Platform4").transform.position, p4[1], step);
            }
            if (movingToFirst4 == true)
            {
                movingToSecond4 = false;
                movingToThird4 = false;
                GameObject.Find("Platform4").transform.position = Vector3.MoveTowards(GameObject.Find("Platform4").transform.position, p4[0], step);
            }
            if (movingToThird4 == true)
            {
                movingToFirst4 = false;
                movingToSecond4 = false;
                GameObject.Find("Platform4").transform.position = Vector3.MoveTowards(GameObject.Find("Platform4").transform.position, p4[2], step);
            }
            // Same parenting rule, applied to Platform4.
            if (player.transform.position == GameObject.Find("Platform4").transform.position + new Vector3(0f, 1f, 0f))
            {
                if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == false)
                    player.transform.SetParent(GameObject.Find("Platform4").transform);
                else if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == true)
                    player.transform.SetParent(null);
            }
        }

        // Platform5 uses p5, speed5 and direction5; codes 13, 14 and 15 target its first, second
        // and third points.
        if (GameObject.Find("Platform5") != null)
        {
            zPos5 = GameObject.Find("Platform5").transform.position.z;
            xPos5 = GameObject.Find("Platform5").transform.position.x;
            // With no third point, code 14 follows the first point and code 13 follows the second.
            if (p5[2] == new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (GameObject.Find("Platform5").transform.position == p5[0])
                {
                    direction5 = 0;
                    movingToFirst5 = false;
                    StartCoroutine(Wait(1f, 14));
                }
                if (GameObject.Find("Platform5").transform.position == p5[1])
                {
                    direction5 = 1;
                    movingToSecond5 = false;
                    StartCoroutine(Wait(1f, 13));
                }
            }
            else if (p5[2] != new Vector3(0.0f, 0.0f, 0.0f))
            {
                if (GameObject.Find("Platform5").transform.position == p5[0])
                {
                    direction5 = 0;
                    StartCoroutine(Wait(1f, 14));
                    movingToFirst5 = false;
                }
                // Middle point: code 15 outward when direction5 is 0, code 13 back when it is 1.
                if (GameObject.Find("Platform5").transform.position == p5[1] && direction5 == 0)
                {
                    StartCoroutine(Wait(1f, 15));
                    movingToSecond5 = false;
                }
                if (GameObject.Find("Platform5").transform.position == p5[1] && direction5 == 1)
                {
                    StartCoroutine(Wait(1f, 13));
                    movingToSecond5 = false;
                }
                if (GameObject.Find("Platform5").transform.position == p5[2])
                {
                    direction5 = 1;
                    StartCoroutine(Wait(1f, 14));
                    movingToThird5 = false;
                }
            }
            // Step for this frame from speed5, with the same flag priority as above.
            float step = speed5 * Time.deltaTime;
            if (movingToSecond5 == true)
            {
                movingToFirst5 = false;
                movingToThird5 = false;
                GameObject.Find("Platform5").transform.position = Vector3.MoveTowards(GameObject.Find("Platform5").transform.position, p5[1], step);
            }
            if (movingToFirst5 == true)
            {
                movingToSecond5 = false;
                movingToThird5 = false;
                GameObject.Find("Platform5").transform.position = Vector3.MoveTowards(GameObject.Find("Platform5").transform.position, p5[0], step);
            }
            if (movingToThird5 == true)
            {
                movingToFirst5 = false;
                movingToSecond5 = false;
                GameObject.Find("Platform5").transform.position = Vector3.MoveTowards(GameObject.Find("Platform5").transform.position, p5[2], step);
            }
            // Same parenting rule, applied to Platform5, as the last check of the frame.
            if (player.transform.position == GameObject.Find("Platform5").transform.position + new Vector3(0f, 1f, 0f))
            {
                if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == false)
                    player.transform.SetParent(GameObject.Find("Platform5").transform);
                else if (GameObject.Find("Canvas").GetComponent<Animator>().GetBool("ResetLevel") == true)
                    player.transform.SetParent(null);
            }
        }
    }
}
