using UnityEngine;

/// <summary>
/// Works out each frame in which world directions the player may roll: onto the finish, onto a
/// platform waiting at ground level, or onto a block of the colour of the face that would land on
/// it. Move_mobile reads the four flags and clears them after each move.
/// </summary>
public class Constraints : MonoBehaviour {

	public bool canMoveLeft = false;
	public bool canMoveRight = false;
	public bool canMoveForward = false;
	public bool canMoveBackward = false;

	// Update is called once per frame
	void Update () {
		GameObject[] gos = GameObject.FindObjectsOfType<GameObject>();
		canMoveLeft = CanMoveTo(Vector3.left, gos);
		canMoveRight = CanMoveTo(Vector3.right, gos);
		canMoveForward = CanMoveTo(Vector3.forward, gos);
		canMoveBackward = CanMoveTo(Vector3.back, gos);
	}

	/// <summary>
	/// The cell is matched by x and z with Vector3 equality, so nothing is allowed while the player
	/// is between cells (rolling or riding a platform).
	/// </summary>
	bool CanMoveTo(Vector3 d, GameObject[] gos) {
		Vector3 cell = new Vector3(transform.position.x + d.x, 0f, transform.position.z + d.z);
		string block = null;

		foreach (GameObject go in gos) {
			if (new Vector3(go.transform.position.x, 0f, go.transform.position.z) != cell)
				continue;
			if (go.name == "aura(Clone)")
				return true;
			if (go.name.StartsWith("Platform") && go.transform.position.y == 0f)
				return true;
			if (block == null)
				block = BlockOfFace(GameObject.Find("GameManager").GetComponent<RandomFieldGenerator>().FinalDetect(cell));
			if (go.name == block + "(Clone)")
				return true;
		}
		return false;
	}

	/// <summary>
	/// The block prefab's name for each face of the cube, as RandomFieldGenerator lays them.
	/// </summary>
	string BlockOfFace(string face) {
		GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		if (face == "cubeRed") return gm.redBlock.name;
		if (face == "cubeBlue") return gm.blueBlock.name;
		if (face == "cubeGold") return gm.yellowBlock.name;
		if (face == "cubeOrange") return gm.orangeBlock.name;
		if (face == "cubePink") return gm.pinkBlock.name;
		if (face == "cubeGreen") return gm.greenBlock.name;
		return "";
	}
}
