/*
 * Shows the rating panel once when the canvas's LevelCompleted flag turns on at a qualifying
 * level, unless the player chose never. Each button handler hides the panel, and HitNever also
 * stores that choice through Persistence.
 */
using UnityEngine;

public class RateInit : MonoBehaviour {

	public GameObject ratePan;

	private Animator canvasAnimator;
	public bool canAskForRate = true;
	private bool wasCompleted;
	// Use this for initialization
	void Start () {
		canvasAnimator = GameObject.Find ("Canvas").GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {

        // Shows the panel every fifth level from 5 through 45, once as the completed flag turns on.
        if (canvasAnimator.GetBool("LevelCompleted") && !wasCompleted)
            if (GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 5 || GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 10 || GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 15 || GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 20 || GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 25 || GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 30 || GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 35 || GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 40 || GameObject.Find("GameManager").GetComponent<GameManager>().currentLevel == 45)
                if (canAskForRate) {

                    ratePan.SetActive(true);

                   
                }
        // Storing the flag after the check makes the panel open only on the rising edge, not on
        // every frame the flag stays set.
        wasCompleted = canvasAnimator.GetBool("LevelCompleted");
    }

    public void HitRate() {
        ratePan.SetActive(false);

        Application.OpenURL("http://play.google.com/store/apps/details?id=com.dralavik.cube6");
    }

	public void HitLater(){
		ratePan.SetActive(false);
	}

	public void HitNever(){
		ratePan.SetActive(false);

        canAskForRate = false;
        // Writes the opt-out to Persistence and saves it, since the local flag alone is not
        // stored.
        GameObject.Find("Persistence").GetComponent<Persistence>().canAskForRate = false;
        GameObject.Find("Persistence").GetComponent<Persistence>().Save();

    }
}
