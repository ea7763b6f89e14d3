/*
 * Pans the camera sideways between screens whose entries are progress thresholds. Start places it
 * on the last screen whose threshold Save.instance.Progress reaches, or on the first once progress
 * passes every threshold. A mouse drag longer than mouseSmooth steps one screen, and Swipe eases
 * the camera there over smoothTime.
 */
using UnityEngine;
using System.Collections;

public class SwipeScreen : MonoBehaviour {
	public int[] screens;
	public float smoothTime;
	public float mouseSmooth;
	float edge;
	int currentScreen = 1;
	float posBuf;

	// Use this for initialization
	void Start () {
		edge = GetComponent<Camera> ().orthographicSize * 0.5625f * (screens.Length - 1);
		Vector3 pos = transform.position;
		pos.x = -edge;
		transform.position = pos;
		for (int i = 0; i < screens.Length; i++) {
			if (Save.instance.Progress >= screens [i])
				currentScreen = i + 1;
		}
		if (Save.instance.Progress > screens [screens.Length - 1])
			currentScreen = 1;
		transform.position = GetPosition (currentScreen);
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0))
			posBuf = Input.mousePosition.x;
		if (Input.GetMouseButtonUp (0)) {
			float pos = Input.mousePosition.x;
			// Dragging left gives a positive offset and moves to the next screen; dragging right
			// moves to the previous one.
			float mouseOffset = posBuf - pos;
			if (mouseOffset > mouseSmooth && currentScreen < screens.Length)
				currentScreen++;
			if (mouseOffset < -mouseSmooth && currentScreen > 1)
				currentScreen--;
			StartCoroutine (Swipe (currentScreen));
		}
	}

	Vector3 GetPosition (int screen) {
		Vector3 pos = transform.position;
		// Screens are spread evenly from -edge to +edge; with three screens, screen 2 lands at
		// -edge + 1 * 2 * edge / 2 = 0.
		pos.x = -edge + (screen - 1) * (2 * edge) / (screens.Length - 1);
		return pos;
	}

	IEnumerator Swipe (int nextScreen) {
		Vector3 start = transform.position;
		Vector3 end = GetPosition (nextScreen);
		for (float f = 0; f <= smoothTime; f += Time.deltaTime) {
			transform.position = Vector3.Lerp (start, end, f / smoothTime);
			yield return new WaitForEndOfFrame ();
		}
		transform.position = end;
	}
}
