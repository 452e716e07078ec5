using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelChange : MonoBehaviour {

	public GameObject finish;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Polls every frame for the finish object being destroyed; Unity's overloaded null check
		// is true once it is gone.
		if(finish == null){
			
		}
	}

}
