using UnityEngine;
using System.Timers;

public class Generation : MonoBehaviour {

	public char [,] map = default(char [,]);
	public GameObject floor = default(GameObject);
	public int zoneSizeX = 0;
	public int zoneSizeY = 0;

	// Use this for initialization
	void Start () {
		
		// Lays out a 100 by 100 grid of floor tiles, one unit apart, on the y = 0 plane at start.
		for (int x = 0; x < 100; x++){
		for (int y = 0; y < 100; y++){
			
			Instantiate(floor, new Vector3(x,0,y), Quaternion.identity);
		}}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
