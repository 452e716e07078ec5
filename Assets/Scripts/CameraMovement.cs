using UnityEngine;

/// <summary>
/// Keeps the camera rig on the object it follows; GameManager.LoadLevel points objTarget at the
/// player.
/// </summary>
public class CameraMovement : MonoBehaviour {

	public Transform objTarget;

	// Update is called once per frame
	void Update () {
		if (objTarget != null)
			transform.position = objTarget.position;
	}
}
