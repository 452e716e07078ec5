/*
 * Builds a random level: a self-avoiding walk on the integer x–z grid from start toward end, with
 * a colored block on each cell. GenerateRandom colors the start block by the player's face-down
 * side. GeneratePath then walks the grid with CalculateNext and replays the walk by rolling the
 * player cube from cell to cell, coloring each block after the face that the roll turns toward it.
 * LoadRandomLevel first resets the shared state, since fullPath, listIndex and stuck carry over
 * between runs. It then sizes the path's bounding box, randomly fills the gaps and sets the timer
 * to three seconds per path cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomFieldGenerator : MonoBehaviour
{

    public GameObject player;
    public GameObject aura;
    public GameObject block;
    public Vector3 start;

    private Vector3 end;
    private Vector3 current;
    private Vector3 next;
    private bool notRight, notLeft, notForward, notBack,stuck;
    /// <summary>
    /// Cells of the walk in visiting order; index 0 is start, and the aura goes on the next-to-last
    /// entry.
    /// </summary>
    public List <Vector3> fullPath = new List <Vector3> ();
    private List <Vector3> notAllowed = new List <Vector3> ();
    public List <GameObject> sides = new List <GameObject> ();
    private GameObject obj;
    private string down;
    private List<Vector3> allowed = new List<Vector3>();
    private Vector3 axis;
    private Vector3 toReturnOffset;
    private string toReturnFinal;
    /// <summary>
    /// Counts entries in GeneratePath's replay loop from 1, so it must be zeroed before each new
    /// path or the skip and aura checks land on the wrong cells.
    /// </summary>
    private int listIndex;
    private Quaternion currentAxis;
    public float xMin = 0 , xMax = 0 , zMin = 0 , zMax = 0;
    public float levelTime = 0;

    /// <summary>
    /// Returns the side whose centre lies within 0.02 of y = -0.5, which is the bottom face while
    /// the player's centre is at y = 0, as LoadRandomLevel sets it; if none matches, down keeps its
    /// last value.
    /// </summary>
    public string SideIsDown() {

        foreach(GameObject side in sides) {

            if(side.transform.position.y >= -0.52f) {

                if(side.transform.position.y <= -0.48f) {

                    down = side.name;
                    Debug.Log(side.name + " is currently Down");
                }

                
            }
        }

        return down;
    }

    /// <summary>
    /// Chooses the roll toward v from the player's position; z is tested before x, and the offset
    /// points half a unit from the player's centre toward v. Example: player (0,1,0), v (0,0,-1)
    /// gives a z difference of 1, axis (-90,0,0) and offset (0,0,-0.5). If neither x nor z differs,
    /// both fields keep the previous call's values.
    /// </summary>
    public Vector3 FindNextProperBlock(Vector3 v) {

        if(player.transform.position.z - v.z > 0) {

            axis = new Vector3(-90.0f, 0, 0);
            toReturnOffset = new Vector3(0, 0, -0.5f);

        } else if(player.transform.position.z - v.z < 0) {

            axis = new Vector3(90.0f, 0, 0);
            toReturnOffset = new Vector3(0, 0, 0.5f);

        } else if(player.transform.position.x - v.x > 0) {

            axis = new Vector3(0, 0, 90.0f);
            toReturnOffset = new Vector3(-0.5f, 0, 0);

        } else if(player.transform.position.x - v.x < 0) {

            axis = new Vector3(0, 0, -90.0f);
            toReturnOffset = new Vector3(0.5f, 0, 0);

        }

        return toReturnOffset;
    }

    /// <summary>
    /// Returns the side sitting at player position plus offset, using Unity's Vector3 ==, which
    /// tolerates tiny float error; as a side effect it sets axis, which GeneratePath uses for the
    /// roll. With no match, the previous name is returned.
    /// </summary>
    public string FinalDetect(Vector3 v) {

        Vector3 ToReturn = FindNextProperBlock(v);

        foreach(GameObject side in sides) {

            if(player.transform.position + ToReturn == side.transform.position) {

                toReturnFinal = side.name;
            }
        }

        return toReturnFinal;
    }

    public void GeneratePath () {

       
        current = start;
        

        fullPath.Add (current);

        // At most 1000 steps; the walk ends early on reaching end or when CalculateNext finds no
        // open neighbour.
        for (int i = 0; i < 1000; i++) {
            if (current == end || stuck) {
                break;
            }

            fullPath.Add (CalculateNext (current));
        }

        Debug.Log("starting foreach Loop");

        // Each cell is colored before the player is moved onto it, so the side is judged from the
        // cube's pose on the previous cell.
        foreach(Vector3 v in fullPath) {
           
            listIndex++;

            // Because listIndex starts at 1, this empty branch hits index Count-2, leaving that
            // cell for the aura, and listIndex 1 skips the start block GenerateRandom placed.
            // Example: Count 5 skips indices 0 and 3 and fills 1, 2 and 4.
            if(listIndex == fullPath.Count - 1) {
               
            } else if(listIndex == 1) {
                continue;
            } else {
                if(FinalDetect(v) == "cubeRed") {

                    obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().redBlock, v, Quaternion.identity);
                } else if(FinalDetect(v) == "cubeBlue") {

                    obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().blueBlock, v, Quaternion.identity);

                } else if(FinalDetect(v) == "cubeGold") {

                    obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().yellowBlock, v, Quaternion.identity);

                } else if(FinalDetect(v) == "cubeOrange") {

                    obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().orangeBlock, v, Quaternion.identity);

                } else if(FinalDetect(v) == "cubePink") {

                    obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().pinkBlock, v, Quaternion.identity);
                } else if(FinalDetect(v) == "cubeGreen") {

                    obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().greenBlock, v, Quaternion.identity);
                }


                // Euler(axis) on the left applies the roll in world axes on top of the current
                // rotation; the player then sits one unit above the block.
                currentAxis = Quaternion.Euler(axis) * player.transform.rotation;
                player.transform.position = new Vector3(v.x, v.y + 1, v.z);
                player.transform.rotation = currentAxis;
            }

            
        }

    }



    /// <summary>
    /// Edge checks keep the walk in the rectangle between x = 0, z = 0 and end: with end
    /// (-500,0,-500), x = 0 bars +x and z = end.z bars -z, so coordinates stay within [-500, 0].
    /// </summary>
    Vector3 CalculateNext (Vector3 cur) {
        if (cur.x == 0 && cur.z == 0) {
            notForward = true;
            notRight = true;
        } else if (cur.x == 0 && cur.z == end.z) {
            notBack = true;
            notRight = true;
        } else if (cur.x == end.x && cur.z == 0) {
            notForward = true;
            notLeft = true;

        } else if (cur.x == end.x && cur.z == end.z) {
            notLeft = true;
            notBack = true;

        } else if (cur.x == 0) {
            notRight = true;
        } else if (cur.x == end.x) {
            notLeft = true;
        } else if (cur.z == 0) {
            notForward = true;
        } else if (current.z == end.z) {
            notBack = true;
        }

        // Bars any neighbour already on the path, so no cell is entered twice; each call scans the
        // whole path.
        foreach (Vector3 v in fullPath) {
            if (cur + Vector3.forward == v)
                notForward = true;
            if (cur + Vector3.back == v)
                notBack = true;
            if (cur + Vector3.left == v)
                notLeft = true;
            if (cur + Vector3.right == v)
                notRight = true;
        }

        if (!notForward)
            allowed.Add (Vector3.forward);
        if (!notBack)
            allowed.Add (Vector3.back);
        if (!notLeft)
            allowed.Add (Vector3.left);
        if (!notRight)
            allowed.Add (Vector3.right);

        // The int Random.Range excludes its upper bound, so each open direction is equally likely;
        // if none is open, stuck ends GeneratePath's loop on its next check.
        if (allowed.Count != 0)
            next = cur + (allowed [Random.Range (0, allowed.Count)]);
        else stuck = true;

        current = next;

        // These flags and the list are fields, so they must be cleared before the next cell is
        // checked.
        allowed.Clear ();
        notBack = false;
        notForward = false;
        notRight = false;
        notLeft = false;
        Debug.Log (next.x + " " + next.y + " " + next.z);
        return next;
    }




    /// <summary>
    /// The start block is colored by the face now down, red if no face name matches; blocks sit at
    /// y = 0.
    /// </summary>
    public void GenerateRandom(Vector3 s, Vector3 e) {


        if(SideIsDown() == "cubeRed") {

            obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().redBlock, new Vector3(s.x, 0, s.z), Quaternion.identity);
        } else if(SideIsDown() == "cubeBlue") {

            obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().blueBlock, new Vector3(s.x, 0, s.z), Quaternion.identity);

        } else if(SideIsDown() == "cubeGold") {

            obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().yellowBlock, new Vector3(s.x, 0, s.z), Quaternion.identity);

        } else if(SideIsDown() == "cubeOrange") {

            obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().orangeBlock, new Vector3(s.x, 0, s.z), Quaternion.identity);

        } else if(SideIsDown() == "cubePink") {

            obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().pinkBlock, new Vector3(s.x, 0, s.z), Quaternion.identity);
        } else if(SideIsDown() == "cubeGreen") {

            obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().greenBlock, new Vector3(s.x, 0, s.z), Quaternion.identity);
        }
        else obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().redBlock, new Vector3(s.x, 0, s.z), Quaternion.identity);
       
        start = s;
        end = e;
        player.transform.position = new Vector3(start.x, start.y + 1 , start.z);
        GeneratePath();
        Debug.Log("Hello Here!");

        // Aura goes half a unit above the next-to-last path cell, so the path must hold at least
        // two entries.
        obj = Instantiate (aura, new Vector3 (fullPath [fullPath.Count - 2].x, fullPath [fullPath.Count - 2].y + 0.5f, fullPath [fullPath.Count - 2].z), Quaternion.Euler (-90, 0, 0));
        obj.name = "aura(Clone)";
        // The replay left the player rolled at the path's end; it is put back upright above start
        // before movement is re-enabled.
        player.transform.position = new Vector3 (start.x, start.y + 1, start.z);
        player.transform.rotation = Quaternion.identity;
        GameObject.Find ("Player").GetComponent<Move_mobile> ().canMove = true;
        GameObject.Find ("Player").GetComponent<Move_mobile> ().ResetConstraints();

        }

    /// <summary>
    /// Bounding box of the path's x and z; the bounds start at 0, so the box always contains the
    /// origin.
    /// </summary>
    public void CalculateLevelDimesions()
    {
        xMin = 0;
        xMax = 0;
        zMin = 0;
        zMax = 0;

        foreach (Vector3 v in fullPath)
        {
            if (v.x < xMin)
                xMin = v.x;
            else if (v.x > xMax)
                xMax = v.x;

            if (v.z < zMin)
                zMin = v.z;
            else if (v.z > zMax)
                zMax = v.z;
        }
    }

    /// <summary>
    /// Random.Range(1, 7) yields 1 to 6, giving each of the six colors an equal chance.
    /// </summary>
    public void SpawnRandomBlock(float xPos, float zPos)
    {
        switch (Random.Range(1, 7))
        {
            case 1:
                obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().greenBlock, new Vector3(xPos, 0, zPos), Quaternion.identity);
                break;
            case 2:
                obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().blueBlock, new Vector3(xPos, 0, zPos), Quaternion.identity);
                break;
            case 3:
                obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().orangeBlock, new Vector3(xPos, 0, zPos), Quaternion.identity);
                break;
            case 4:
                obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().yellowBlock, new Vector3(xPos, 0, zPos), Quaternion.identity);
                break;
            case 5:
                obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().pinkBlock, new Vector3(xPos, 0, zPos), Quaternion.identity);
                break;
            case 6:
                obj = Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().redBlock, new Vector3(xPos, 0, zPos), Quaternion.identity);
                break;


        }
    }

    /// <summary>
    /// Each integer cell in the box that no path cell covers gets a random block on a coin flip.
    /// Example: box x -3..0, z -2..0 holds 12 cells; with 8 on the path, the other 4 are filled
    /// half the time each.
    /// </summary>
    public void FillMissingHoles()
    {
        bool fill = false;
        for(float i = xMin; i <= xMax; ++i)
        {
            for(float j = zMin; j <= zMax; ++j)
            {
                foreach (Vector3 v in fullPath)
                {
                    if (v.x == i && v.z == j)
                    {
                        fill = false;
                        break;
                    }
                    else
                        fill = true;
                }

                if (fill)
                {
                    if(Random.Range(0, 2) == 0)
                       SpawnRandomBlock(i, j);
                    else
                        Debug.Log("Not Filling Missing Hole");
                }

            }
        }
    }

    /// <summary>
    /// Three seconds per path entry, so a 20-entry path gives 60 seconds.
    /// </summary>
    public float Calculatetime()
    {
        float tempTime = 0;

        foreach (Vector3 v in fullPath)
        {
            tempTime += 3;
        }

        levelTime = tempTime;
        return tempTime;
    }

    /// <summary>
    /// Order matters: state is cleared before GenerateRandom appends a new path, the box is
    /// measured after it, and the hole fill reads that box. The player goes to the origin so
    /// SideIsDown finds a face at y = -0.5.
    /// </summary>
    public void LoadRandomLevel()
    {
        GameObject.Find("Canvas").GetComponent<Animator>().SetBool("Load Level", true);
        GameObject.Find("GameManager").GetComponent<GameManager>().ClearField();
        GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel = 0;
        GameObject.Find("GameManager").GetComponent<GameManager>().levelToLoad = 0;
        GameObject.Find("GameManager").GetComponent<GameManager>().stars = 0;
        GameObject.Find("Canvas").GetComponent<AnimationEvents>().levelCompletedWithStars = 0;
        GameObject.Find("Canvas").GetComponent<AnimationEvents>().levelIsCompleted = false;
        fullPath.Clear();
        listIndex = 0;
        stuck = false;
        next = new Vector3(0, 0, 0);
        GameObject.Find("Player").transform.position = new Vector3(0, 0, 0);
        GameObject.Find("Player").transform.rotation = Quaternion.identity;
        GameObject.Find("Player").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        GenerateRandom(new Vector3(0, 0, 0), new Vector3(-500, 0, -500));
        CalculateLevelDimesions();
        FillMissingHoles();
        GameObject.Find("GameManager").GetComponent<Timer>().timerValue = Calculatetime();
        GameObject.Find("GameManager").GetComponent<Timer>().timerIsStarted = true;

    }

    /// <summary>
    /// Regenerates whole levels until the path reaches 75 entries; each attempt clears the previous
    /// field first.
    /// </summary>
    public void LoadRandomFinalLevel()
    {
        LoadRandomLevel();

        while(fullPath.Count < 75)
        {
            LoadRandomLevel();
        }

    }

    public void EnterFreeMode()
    {
        GameObject.Find("Canvas").GetComponent<Animator>().SetBool("Load Level", true);
        GameObject.Find("GameManager").GetComponent<GameManager>().levelToLoad = 0;
    }

    /// <summary>
    /// SideIsDown and FinalDetect search only these six face objects.
    /// </summary>
    void Start () {
        sides.Add (GameObject.Find ("cubePink"));
        sides.Add (GameObject.Find ("cubeRed"));
        sides.Add (GameObject.Find ("cubeBlue"));
        sides.Add (GameObject.Find ("cubeGreen"));
        sides.Add (GameObject.Find ("cubeGold"));
        sides.Add (GameObject.Find ("cubeOrange"));

        
	}
	
	// Update is called once per frame
	void Update () {
        // GetKey is true on every frame the key is held, so holding P regenerates each frame; this
        // route skips the box, hole fill and timer.
        if (Input.GetKey (KeyCode.P)) {
            GameObject.Find("GameManager").GetComponent<GameManager>().ClearField();
            fullPath.Clear ();
            listIndex = 0;
            stuck = false;
            next = new Vector3(0, 0, 0);
            GenerateRandom (new Vector3(0, 0, 0), new Vector3(-500, 0, -500));
        }
	}
}
