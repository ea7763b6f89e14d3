using UnityEngine;

public class QuitByReturn : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// On Android the back key arrives as Escape.
		if (Input.GetKeyDown (KeyCode.Escape))
			Application.Quit ();
	}
}
