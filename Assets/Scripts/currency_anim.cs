using UnityEngine;

/// <summary>
/// Spins the collectible one degree about the y axis per frame, so speed follows frame rate, and
/// collects it when it meets the player.
/// </summary>
public class currency_anim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (new Vector3 (0.0f, 1.0f, 0.0f));

		// The player landing on it, or the magnet pulling it in, collects it as currency.
		if (transform.position == GameObject.Find ("Player").transform.position) {
			GameObject.Find ("Persistence").GetComponent<Persistence> ().cubeCurrency += 1;
			Destroy (gameObject);
		}
	}
}
