/*
 * Builds and runs the levels of a grid puzzle game, and drives its menus by setting Animator
 * parameters on named scene objects. LoadLev stores the chosen level number in levelToLoad.
 * LoadingFinal then clears the scene with ClearField, lays out blocks and props through LoadLevel
 * from the char grids held by the GameLevels component, and starts the Timer with a time set for
 * that level. LoadLevel also fills the PlatformMove waypoint arrays and hands the Player to the
 * camera scripts. Each frame, Update watches for the player reaching the finish object and then
 * calls LevelCompleted, which stops the timer, scores stars and records progress in the
 * Persistence component.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


/// <summary>
/// Most lookups use GameObject.Find by name on every call, so the scene must keep objects named
/// Canvas, GameManager, Player, Persistence, LevelSelection and the others exactly as spelled here.
/// Find only returns active objects.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Block prefabs that LoadLevel places, one for each colour letter in a level grid: r red, b
    /// blue, o orange, p pink, g green and y yellow.
    /// </summary>
    public GameObject redBlock;
    public GameObject blueBlock;
    public GameObject orangeBlock;
    public GameObject pinkBlock;
    public GameObject greenBlock;
    public GameObject yellowBlock;
	public GameObject PlayerStart;
	/// <summary>
	/// Props that LoadLevel spawns: propFinish for 'F' cells and propScore for 'C' cells.
	/// cubePlatform is spawned for the first letter of each moving platform's waypoint trio.
	/// </summary>
	public GameObject propFinish;
	public GameObject propScore;
	public GameObject cubePlatform;
    /// <summary>
    /// LoadLevel reads CameraMovement and a child rotateAround from this object and points both at
    /// the player.
    /// </summary>
    public GameObject GameCamera;
    public GameObject GameCanvas;
    public GameObject SplashScreen;
    public GameObject GameMenu;
    public GameObject GameSliders;
    
    /// <summary>
    /// Holds the grid character being examined. LoadLevel overwrites it for every cell in both of
    /// its passes.
    /// </summary>
    char currentBlock;
    /// <summary>
    /// Id of the loaded level, set by LoadLevel. LevelCompleted and Update use currentLevel - 1 as
    /// the Persistence array index and skip saving when it is 0.
    /// </summary>
    public int currentLevel;
    /// <summary>
    /// LoadLev sets this from a button string, and LoadingFinal's switch consumes it. 0 is the
    /// random field, 1 to 45 are fixed levels, and any other value does nothing.
    /// </summary>
    public int levelToLoad;
	/// <summary>
	/// Last result of CalculateStars, always from 1 to 3.
	/// </summary>
	public int stars;
    /// <summary>
    /// Number of level-select pages. currentStage runs from 1 to stages and is stepped by
    /// RightSwitch and LeftSwitch.
    /// </summary>
    public int stages = 3;
    public int currentStage=1;

    /// <summary>
    /// LoadingFinal clears this for levels 1 to 15 and 31 to 45 and sets it for 16 to 30. It is not
    /// read inside this class.
    /// </summary>
    public bool invisibleMode = false;


	/// <summary>
	/// Raises GiveAMinute and lowers TimeIsUp on the Canvas Animator in the same call, so the two
	/// flags never disagree for a frame.
	/// </summary>
	public void GiveAMinute(){
		GameObject.Find ("Canvas").GetComponent<Animator>().SetBool("GiveAMinute",true);
		GameObject.Find ("Canvas").GetComponent<Animator>().SetBool("TimeIsUp",false);
	}


	/// <summary>
	/// Only raises ShowStore. ClickBackToMain is what lowers it again.
	/// </summary>
	public void ShowStore(){
		GameObject.Find ("Canvas").GetComponent<Animator>().SetBool("ShowStore",true);
	}


    /// <summary>
    /// Advances the level-select page. The guard reads the Animator's stage integer, but the new
    /// value is computed from currentStage, so the two must stay equal. With stages 3 and
    /// currentStage 2, it sets stage 3, disables Next and enables Prev.
    /// </summary>
    public void RightSwitch()
    {
        if(GameObject.Find("LevelSelection").GetComponent<Animator>().GetInteger("stage") < stages)
        {
            GameObject.Find("LevelSelection").GetComponent<Animator>().SetInteger("stage", currentStage + 1);
            currentStage++;
            // Next stays enabled while a later stage is left, and Prev is enabled again.
            GameObject.Find("Next").GetComponent<Button>().interactable = currentStage < stages;
            GameObject.Find("Prev").GetComponent<Button>().interactable = true;
        }
    }


    /// <summary>
    /// Mirror of RightSwitch: it steps back one page while the Animator stage is above 1. From page
    /// 2 it lands on page 1, disables Prev and re-enables Next.
    /// </summary>
    public void LeftSwitch()
    {
        if(GameObject.Find("LevelSelection").GetComponent<Animator>().GetInteger("stage") > 1)
        {
            GameObject.Find("LevelSelection").GetComponent<Animator>().SetInteger("stage", currentStage - 1);
            currentStage--;
            GameObject.Find("Prev").GetComponent<Button>().interactable = currentStage > 1;
            GameObject.Find("Next").GetComponent<Button>().interactable = true;
        }
    }


	/// <summary>
	/// Zeroes the three waypoints of the first platform in the PlatformMove component on the
	/// GameManager object. A level without the a, b and c prop letters therefore leaves them at the
	/// origin. Only p1 is touched here.
	/// </summary>
	public void ResetPlatforms()
	{
		GameObject.Find("GameManager").GetComponent<PlatformMove>().p1[0] = new Vector3(0f,0f,0f);
		GameObject.Find("GameManager").GetComponent<PlatformMove>().p1[1] = new Vector3(0f,0f,0f);
		GameObject.Find("GameManager").GetComponent<PlatformMove>().p1[2] = new Vector3(0f,0f,0f);
	}


    /// <summary>
    /// Lays out one level from two char grids indexed [x, y]: level holds block colours, and
    /// levelProps holds the player start, score props, finish and platform waypoints. Cell (x, y)
    /// maps to world (-x, height, -y), so level[2, 3] == 'r' puts a red block at (-2, 0, -3).
    /// Characters with no branch produce nothing. The prop pass walks levelProps using level's
    /// dimensions, so levelProps must be at least as large in both directions or indexing throws.
    /// </summary>
    public void LoadLevel(char[,] level,char[,] levelProps, int id)
    {
        currentLevel = id;

		// level generation
        for (int y = 0; y < level.GetLength(1); y++)
        {
            // The outer loop runs over the second index and the inner over the first. Placement
            // does not depend on this order, because every cell goes to its own position.
            for (int x = 0; x < level.GetLength(0); x++)
            {
                currentBlock = level[x, y];
                if (currentBlock == 'r')
                {
                    // Height 0 puts blocks on the floor plane. The props below sit at 0.5 or 1, on
                    // top of them.
                    Instantiate(redBlock, new Vector3(-x, 0, -y), Quaternion.identity);
                }

                else if (currentBlock == 'p')
                {
                    Instantiate(pinkBlock, new Vector3(-x, 0, -y), Quaternion.identity);
                }

                else if (currentBlock == 'y')
                {
                    Instantiate(yellowBlock, new Vector3(-x, 0, -y), Quaternion.identity);
                }

                else if (currentBlock == 'g')
                {
                    Instantiate(greenBlock, new Vector3(-x, 0, -y), Quaternion.identity);
                }

                else if (currentBlock == 'o')
                {
                    Instantiate(orangeBlock, new Vector3(-x, 0, -y), Quaternion.identity);
                }

                else if (currentBlock == 'b')
                {
                    Instantiate(blueBlock, new Vector3(-x, 0, -y), Quaternion.identity);
                }
            }
        }
        // Runs between the two passes so the prop pass can overwrite the first platform's
        // waypoints with this level's values.
        ResetPlatforms();
        //prop generation
        for (int y = 0; y < level.GetLength(1); y++)
        {
            for (int x = 0; x < level.GetLength(0); x++)
            {
                // Prop letters are read from their own grid, so 'b', 'g', 'o' and 'p' here mean
                // platform waypoints, not the block colours they mean in level.
                currentBlock = levelProps[x, y];

                if (currentBlock == 'S')
                {
                    Debug.Log("FoundP Player Start at " + y + " " + x);

                    // The existing Player is moved and its rotation reset rather than a new one
                    // spawned. If there are several 'S' cells, the last one visited wins: the one
                    // with the largest y, then the largest x in that row.
                    GameObject.Find("Player").transform.position = new Vector3(-x, 1, -y);
                    GameObject.Find("Player").transform.rotation = Quaternion.identity;

                }


                else if (currentBlock == 'C')
                {
                    // Score prop at height 1. CalculateStars counts leftovers by the name
                    // currency_cube (1)(Clone), which is the name Instantiate gives a clone of a
                    // prefab called currency_cube (1).
                    Instantiate(propScore, new Vector3(-x, 1f, -y), Quaternion.identity);
                }


                else if (currentBlock == 'F')
                {
                    // Finish prop at half height, turned -90 degrees about X. Update finds it by
                    // the name aura(Clone), which matches a clone of a prefab called aura.
                    Instantiate(propFinish, new Vector3(-x, 0.5f, -y), Quaternion.Euler(-90, 0, 0));
                }


                    //Cube platforms
                else if (currentBlock == 'a'){

                    // Each platform uses three prop letters, in order: a, b, c; d, f, g; h, i, j;
                    // k, l, m; n, o, p. The first letter spawns the cube at waypoint 0, and the
                    // other two only record waypoints 1 and 2 in the matching array p1 to p5.
                    GameObject Platform1 = Instantiate (cubePlatform, new Vector3 (-x, 0.0f, -y), Quaternion.identity);
                    // Renaming gives each cube a fixed name in place of the (Clone) suffix.
                    // ClearField has no entry for these names, so the platforms are destroyed on
                    // the next load.
                    Platform1.name = "Platform1";


                    // Waypoints are stored at height 0, the same position the cube was spawned at.
                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p1[0] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'b'){
                    // Waypoint 1 needs no object of its own. Only the coordinates are stored for
                    // PlatformMove.
                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p1[1] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'c'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p1[2] = new Vector3(-x,0f,-y);
                }


                //2
                else if (currentBlock == 'd'){

                    // Second platform, same scheme as the first with the letters d, f and g. The
                    // letter e has no branch and places nothing.
                    GameObject Platform2 = Instantiate (cubePlatform, new Vector3 (-x, 0.0f, -y), Quaternion.identity);
                    Platform2.name = "Platform2";


                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p2[0] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'f'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p2[1] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'g'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p2[2] = new Vector3(-x,0f,-y);
                }


                //3
                else if (currentBlock == 'h'){

                    // Third platform, letters h, i and j. It writes into p3.
                    GameObject Platform3 = Instantiate (cubePlatform, new Vector3 (-x, 0.0f, -y), Quaternion.identity);
                    Platform3.name = "Platform3";


                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p3[0] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'i'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p3[1] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'j'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p3[2] = new Vector3(-x,0f,-y);
                }


                //4
                else if (currentBlock == 'k'){

                    // Fourth platform, letters k, l and m. It writes into p4.
                    GameObject Platform4 = Instantiate (cubePlatform, new Vector3 (-x, 0.0f, -y), Quaternion.identity);
                    Platform4.name = "Platform4";


                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p4[0] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'l'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p4[1] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'm'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p4[2] = new Vector3(-x,0f,-y);
                }


                //5
                else if (currentBlock == 'n'){

                    // Fifth platform, letters n, o and p. It writes into p5.
                    GameObject Platform5 = Instantiate (cubePlatform, new Vector3 (-x, 0.0f, -y), Quaternion.identity);
                    Platform5.name = "Platform5";


                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p5[0] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'o'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p5[1] = new Vector3(-x,0f,-y);
                }


                else if (currentBlock == 'p'){

                    GameObject.Find("GameManager").GetComponent<PlatformMove>().p5[2] = new Vector3(-x,0f,-y);
                }


            }
        }
        // The camera is wired after the prop pass so it follows the Player that the 'S' cell just
        // moved. This lookup is by the Player tag, while the rest of the class looks Player up by
        // name.
        GameCamera.GetComponent<CameraMovement>().objTarget = GameObject.FindGameObjectWithTag("Player").transform;
        GameCamera.GetComponentInChildren<rotateAround>().player = GameObject.FindGameObjectWithTag("Player").transform;


        // Movement is switched on only at the end, once blocks, props and camera targets all
        // exist.
        GameObject.Find("Player").GetComponent<Move_mobile>().canMove = true;
    }


    /// <summary>
    /// Opens level selection through the Canvas Animator and deactivates MainMenu in the same
    /// click.
    /// </summary>
    public void ClickedPlayButton(){
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("ShowLevels",true);
		GameObject.Find("MainMenu").SetActive(false);

    }


    /// <summary>
    /// Turns the camera right and steps the player's direction so controls follow the view. 1
    /// becomes 2, 2 becomes 3, 3 becomes 4, and 4 wraps back to 1.
    /// </summary>
    public void ClickedRightRotateButton()
    {
        GameObject.Find("Camera").GetComponent<rotateAround>().RotateRight();

        if (GameObject.Find("Player").GetComponent<Move_mobile>().direction == 4)
            GameObject.Find("Player").GetComponent<Move_mobile>().direction = 1;
        else GameObject.Find("Player").GetComponent<Move_mobile>().direction++;

    }


    /// <summary>
    /// Opposite turn: direction counts down and 1 wraps to 4, staying in the same 1 to 4 range as
    /// ClickedRightRotateButton.
    /// </summary>
    public void ClickedLeftRotateButton()
    {
        GameObject.Find("Camera").GetComponent<rotateAround>().RotateLeft();

        if (GameObject.Find("Player").GetComponent<Move_mobile>().direction == 1)
            GameObject.Find("Player").GetComponent<Move_mobile>().direction = 4;
        else GameObject.Find("Player").GetComponent<Move_mobile>().direction--;
    }


    /// <summary>
    /// Performs the load chosen by levelToLoad. Each fixed level clears the scene, builds from the
    /// GameLevels grids named after its number, and sets the countdown. For example, the timer is
    /// 80 for level 1, 300 for levels 6 to 15, and 240 for levels 25 to 45.
    /// </summary>
    public void LoadingFinal()
    {
        switch (levelToLoad)
        {

        	// Random mode only sets the timer from RandomFieldGenerator.levelTime. It neither
        	// clears the field nor calls LoadLevel, so currentLevel keeps whatever value it had
        	// before.
        	case 0: //Random
			
				GetComponent<Timer>().SetTimer(GameObject.Find("GameManager").GetComponent<RandomFieldGenerator>().levelTime);
			break;

			case 1: //level 1
            
				// ClearField must run before LoadLevel. Its object list is taken when it runs, so
				// the new level's objects are not in it, while the old ones are destroyed at the
				// end of the frame.
				ClearField();
				LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level1, GameObject.Find("GameManager").GetComponent<GameLevels>().level1_props, 1);
				GetComponent<Timer>().SetTimer(80f);
                invisibleMode = false;
			break;


            case 2: //level 2
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level2, GameObject.Find("GameManager").GetComponent<GameLevels>().level2_props, 2);
                GetComponent<Timer>().SetTimer(100f);
                invisibleMode = false;
            break;


            case 3: //level 3  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level3, GameObject.Find("GameManager").GetComponent<GameLevels>().level3_props, 3);
                GetComponent<Timer>().SetTimer(120f);
                invisibleMode = false;
            break;


			case 4: //level 4  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level4, GameObject.Find("GameManager").GetComponent<GameLevels>().level4_props, 4);
                GetComponent<Timer>().SetTimer(120f);
                invisibleMode = false;
            break;


			case 5: //level 5  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level5, GameObject.Find("GameManager").GetComponent<GameLevels>().level5_props, 5);
                GetComponent<Timer>().SetTimer(180f);
                invisibleMode = false;
            break;


			case 6: //level 6  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level6, GameObject.Find("GameManager").GetComponent<GameLevels>().level6_props, 6);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;

			case 7: //level 7  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level7, GameObject.Find("GameManager").GetComponent<GameLevels>().level7_props, 7);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 8: //level 8  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level8, GameObject.Find("GameManager").GetComponent<GameLevels>().level8_props, 8);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 9: //level 9  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level9, GameObject.Find("GameManager").GetComponent<GameLevels>().level9_props, 9);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 10: //level 10  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level10, GameObject.Find("GameManager").GetComponent<GameLevels>().level10_props, 10);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 11: //level 11  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level11, GameObject.Find("GameManager").GetComponent<GameLevels>().level11_props, 11);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 12: //level 12  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level12, GameObject.Find("GameManager").GetComponent<GameLevels>().level12_props, 12);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 13: //level 13  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level13, GameObject.Find("GameManager").GetComponent<GameLevels>().level13_props, 13);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 14: //level 14  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level14, GameObject.Find("GameManager").GetComponent<GameLevels>().level14_props, 14);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 15: //level 15  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level15, GameObject.Find("GameManager").GetComponent<GameLevels>().level15_props, 15);
                GetComponent<Timer>().SetTimer(300f);
                invisibleMode = false;
            break;


			case 16: //level 16  
            
                ClearField();
                // For levels 16 to 30 the flag is raised before LoadLevel, while the other levels
                // clear it afterwards. Either way it holds the case's value once the case ends.
                // Times here start at 60 and rise to 240 by level 25.
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level16, GameObject.Find("GameManager").GetComponent<GameLevels>().level16_props, 16);
                GetComponent<Timer>().SetTimer(60f);
            break;


            case 17: //level 17  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level17, GameObject.Find("GameManager").GetComponent<GameLevels>().level17_props, 17);
                GetComponent<Timer>().SetTimer(90f);
            break;

            case 18: //level 18  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level18, GameObject.Find("GameManager").GetComponent<GameLevels>().level18_props, 18);
                GetComponent<Timer>().SetTimer(120f);
            break;


            case 19: //level 19
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level19, GameObject.Find("GameManager").GetComponent<GameLevels>().level19_props, 19);
                GetComponent<Timer>().SetTimer(120f);
            break;


			case 20: //level 20  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level20, GameObject.Find("GameManager").GetComponent<GameLevels>().level20_props, 20);
                GetComponent<Timer>().SetTimer(120f);
            break;


			case 21: //level 21  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level21, GameObject.Find("GameManager").GetComponent<GameLevels>().level21_props, 21);
                GetComponent<Timer>().SetTimer(150f);
            break;


			case 22: //level 22  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level22, GameObject.Find("GameManager").GetComponent<GameLevels>().level22_props, 22);
                GetComponent<Timer>().SetTimer(180f);
            break;


			case 23: //level 23  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level23, GameObject.Find("GameManager").GetComponent<GameLevels>().level23_props, 23);
                GetComponent<Timer>().SetTimer(210f);
            break;


			case 24: //level 24  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level24, GameObject.Find("GameManager").GetComponent<GameLevels>().level24_props, 24);
                GetComponent<Timer>().SetTimer(220f);
            break;


			case 25: //level 25  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level25, GameObject.Find("GameManager").GetComponent<GameLevels>().level25_props, 25);
                GetComponent<Timer>().SetTimer(240f);
            break;


			case 26: //level 26

                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level26, GameObject.Find("GameManager").GetComponent<GameLevels>().level26_props, 26);
                GetComponent<Timer>().SetTimer(240f);
            break;


			case 27: //level 27  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level27, GameObject.Find("GameManager").GetComponent<GameLevels>().level27_props, 27);
                GetComponent<Timer>().SetTimer(240f);
            break;


			case 28: //level 28  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level28, GameObject.Find("GameManager").GetComponent<GameLevels>().level28_props, 28);
                GetComponent<Timer>().SetTimer(240f);
            break;


			case 29: //level 29  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level29, GameObject.Find("GameManager").GetComponent<GameLevels>().level29_props, 29);
                GetComponent<Timer>().SetTimer(240f);
            break;


			case 30: //level 30  
            
                ClearField();
                invisibleMode = true;
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level30, GameObject.Find("GameManager").GetComponent<GameLevels>().level30_props, 30);
                GetComponent<Timer>().SetTimer(240f);
            break;


			case 31: //level 31  
            
                ClearField();
                // Levels 31 to 45 return to visible mode with a 240 second timer each.
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level31, GameObject.Find("GameManager").GetComponent<GameLevels>().level31_props, 31);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 32: //level 32  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level32, GameObject.Find("GameManager").GetComponent<GameLevels>().level32_props, 32);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 33: //level 33  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level33, GameObject.Find("GameManager").GetComponent<GameLevels>().level33_props, 33);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 34: //level 34  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level34, GameObject.Find("GameManager").GetComponent<GameLevels>().level34_props, 34);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 35: //level 35  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level35, GameObject.Find("GameManager").GetComponent<GameLevels>().level35_props, 35);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 36: //level 36  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level36, GameObject.Find("GameManager").GetComponent<GameLevels>().level36_props, 36);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 37: //level 37  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level37, GameObject.Find("GameManager").GetComponent<GameLevels>().level37_props, 37);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 38: //level 38  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level38, GameObject.Find("GameManager").GetComponent<GameLevels>().level38_props, 38);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 39: //level 39  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level39, GameObject.Find("GameManager").GetComponent<GameLevels>().level39_props, 39);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 40: //level 40  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level40, GameObject.Find("GameManager").GetComponent<GameLevels>().level40_props, 40);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 41: //level 41  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level41, GameObject.Find("GameManager").GetComponent<GameLevels>().level41_props, 41);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 42: //level 42  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level42, GameObject.Find("GameManager").GetComponent<GameLevels>().level42_props, 42);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 43: //level 43  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level43, GameObject.Find("GameManager").GetComponent<GameLevels>().level43_props, 43);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 44: //level 44  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level44, GameObject.Find("GameManager").GetComponent<GameLevels>().level44_props, 44);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;


			case 45: //level 45  
            
                ClearField();
                LoadLevel(GameObject.Find("GameManager").GetComponent<GameLevels>().level45, GameObject.Find("GameManager").GetComponent<GameLevels>().level45_props, 45);
                GetComponent<Timer>().SetTimer(240f);
                invisibleMode = false;
            break;

        }

    }


	/// <summary>
	/// Enables the BlockAnim component only on the object held in redBlock. The other colour fields
	/// are left as they are.
	/// </summary>
	public void SetBlocksInvisible()
    {
        redBlock.GetComponent<BlockAnim>().enabled = true;

    }


    /// <summary>
    /// Called with the level number as text, such as "12". int.Parse throws FormatException on
    /// anything that is not an integer, and by then the Animator flag has already been set.
    /// LoadingFinal performs the load later by reading levelToLoad, so this must run before it.
    /// </summary>
    public void LoadLev(string s)
    {
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("Load Level",true);

        levelToLoad = int.Parse(s);

    }


	public void ResetLevel(){
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("ResetLevel",true);
	}


    // Use this for initialization
    void Start()
    {
        // The new GameLevels instance is not stored. LoadingFinal reads level grids from the
        // GameLevels component on the GameManager object instead.
        new GameLevels();
    }


    /// <summary>
    /// Raises SelectToMain and clears ShowLevels and ShowStore, the flags raised by
    /// ClickedPlayButton and ShowStore.
    /// </summary>
    public void ClickBackToMain(){
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("SelectToMain",true);
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("ShowLevels",false);
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("ShowStore",false);
    }


    /// <summary>
    /// Removes the previous level by destroying every active GameObject whose name is not on the
    /// keep list and whose root is not MagnetGame, LevelSelection or Canvas. Destroying a parent
    /// also removes its children, so a kept name survives only if its ancestors survive too.
    /// Inactive objects are not returned by FindObjectsOfType and are never destroyed here.
    /// </summary>
    public void ClearField()
    {
        GameObject[] gos = GameObject.FindObjectsOfType<GameObject>();
        foreach (GameObject go in gos)
        {
            // Any new scene object that must last across levels needs its name, or its root's
            // name, added to this condition.
            if ((go.name == "GameManager") ||(go.name == "cameraTarget") || (go.name == "EventSystem") || (go.name == "StarParticle") || (go.name == "DustParticle") || (go.name == "Camera") || (go.name == "Player")  || (go.name == "PlayerCube") || (go.transform.root.name == "MagnetGame") || (go.name == "Playere") || (go.name == "cubePink") || (go.name == "cubeGreen") || (go.name == "cubeGold") || (go.name == "cubeRed") || (go.name == "cubeBlue") || (go.name == "cubeOrange") || (go.name == "Canvas") || (go.name == "Panel") || (go.name == "TurnLeft") || (go.name == "TurnRight") || (go.name == "Zoom") || (go.name == "AdsManager") || (go.name == "MainMenu") || (go.name == "Button") || (go.name == "PlayText") || (go.name == "Freemode") || (go.name == "FreeModeText") || (go.name == "Timer") || (go.name == "Persistence")|| (go.name == "LevelText") || (go.name == "LevelSelection")|| (go.transform.root.name == "LevelSelection")|| (go.transform.root.name == "Canvas"))
                continue;

            // Destroy is deferred to the end of the frame, so cleared objects can still be found
            // by GameObject.Find during the same frame.
            Destroy(go);
        }


    }



    public void GameOver()
    {

        GameObject.Find("GameOverMenu").SetActive(true);
    }


    /// <summary>
    /// Stops the timer first so timerValue stays fixed for scoring. CalculateStars runs twice here
    /// and gives the same result both times, since nothing changes in between.
    /// </summary>
    public void LevelCompleted()
    {
		GetComponent<Timer>().timerIsStopped = true; //stop timer
		GameObject.Find("SceneCompletePanel").GetComponent<Animator>().SetBool("LevelCompleted",true);
		GameObject.Find("SceneCompletePanel").GetComponent<Animator>().SetInteger("Stars",CalculateStars());

        
		// Level id 0 has no Persistence slot. Level n writes its stars into levelstars[n - 1], so
		// level 1 uses slot 0.
		if (GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel != 0) 
		{
			GameObject.Find("Persistence").GetComponent<Persistence>().levelstars[currentLevel - 1] = CalculateStars();
		}
			

		// Update reads this Canvas flag every frame to mark the level completed and save.
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("LevelCompleted",true);
		GameObject.Find("GamePanel").SetActive(false);

    }



	/// <summary>
	/// Scores a finished level from 1 to 3. There is one base star, one more when no object named
	/// currency_cube (1)(Clone) is left, and one more when timerValue is at least 10. For example,
	/// every score prop taken with timerValue 25 gives 3, while one prop left with timerValue 4
	/// gives 1.
	/// </summary>
	private int CalculateStars()
	{
		stars = 1;
		bool found = false;



		// FindObjectsOfType skips inactive objects, so a score prop that has been deactivated
		// counts as collected.
		GameObject[] gos = GameObject.FindObjectsOfType<GameObject>();
		foreach (GameObject go in gos)
		{
			if ((go.name == "currency_cube (1)(Clone)"))
			{
				found = true;
			}

		}

		if(!found) stars++;

		// The timer was stopped in LevelCompleted before this runs, so the value checked is the
		// one frozen at completion.
		if(GetComponent<Timer>().timerValue >= 10)stars++;


		return stars;

	}


    public void ToMainMenu(){
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("CompleteHitToMain",true);
    }

	public void TimeUpToMainMenu()
	{
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("ShowMainMenu",true);
	}


	/// <summary>
	/// Raises two flags on two different Animators, the Canvas and the completion panel, so both
	/// transitions start on the same frame.
	/// </summary>
	public void LoadNextLevel(){
		GameObject.Find("Canvas").GetComponent<Animator>().SetBool("LoadNextLevel",true);
		GameObject.Find("SceneCompletePanel").GetComponent<Animator>().SetBool("CompleteToFade",true);
	}

    // Update is called once per frame
    void Update()
    {


		// Finish check, run every frame. LoadLevel places the Player and the finish on
		// whole-number x and z, so exact equality means the player stands on the finish cell.
		// Their heights differ (1 against 0.5), so y is ignored.
		if (GameObject.Find ("aura(Clone)") != null)
		{
			if (GameObject.Find ("Player").transform.position.x == GameObject.Find ("aura(Clone)").transform.position.x)
				if (GameObject.Find ("Player").transform.position.z == GameObject.Find ("aura(Clone)").transform.position.z && GameObject.Find ("Player").activeSelf) 
			{
					// Deactivating the finish makes Find("aura(Clone)") return null from then on,
					// so LevelCompleted runs once per finish.
					GameObject.Find ("aura(Clone)").SetActive(false); //hide finish
					LevelCompleted();

			}
		} 


		// On every frame that the Canvas keeps LevelCompleted set, this marks
		// levelscompleted[currentLevel - 1] and calls Save. Level id 0 is skipped, just as in
		// LevelCompleted.
		if (GameObject.Find ("Canvas").GetComponent<Animator> ().GetBool ("LevelCompleted") && currentLevel != 0) {
			GameObject.Find ("Persistence").GetComponent<Persistence> ().levelscompleted [currentLevel - 1] = true; //Save info that level has been completed
			GameObject.Find ("Persistence").GetComponent<Persistence> ().Save (); //Save to file
		}

    }


}
