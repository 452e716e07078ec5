using UnityEngine;

/// <summary>
/// Hides the block's renderer while GameManager.invisibleMode is true (levels 16 to 30, unless the
/// Lights boost is running) and shows it otherwise.
/// </summary>
public class BlockAnim : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		GetComponent<Renderer>().enabled = !GameObject.Find("GameManager").GetComponent<GameManager>().invisibleMode;
	}
}
