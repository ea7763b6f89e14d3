/*
 * Pages a strip of images horizontally. On mouse release, a drag longer than mouseSmooth pixels
 * moves one page, clamped to 0 through numberofImgs-1. Swipe then eases the left offset to -side *
 * deltaSpace over swipeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class SwipeImage : MonoBehaviour {
	public GameObject check;
	float start;                       //mouse just pressed position on x-coordinate
	public float mouseSmooth;					//smoothness for touch easier
	public float deltaSpace;                    //width of image (canvas width, percentual)
	float left;
	int side;
	public float swipeTime;				//time to images translates
	public int numberofImgs;
	
	void Start () {
		GetComponent<RectTransform>().offsetMin = new Vector2 (0, 0);
		side = 0;
	}
	
	void Update () {
		if (Input.GetMouseButtonDown (0))
			start = Input.mousePosition.x;
		if (Input.GetMouseButtonUp(0)) {
			float stop = Input.mousePosition.x;
			float move = start - stop;
			if (move > mouseSmooth && side < numberofImgs-1)
				side++;
			if (move < -mouseSmooth && side > 0)
				side--;
			StartCoroutine (Swipe());
		}
	}

	IEnumerator Swipe () {
		float begin = GetComponent<RectTransform>().offsetMin.x;
		float end = -side*deltaSpace;

		// t grows by deltaTime / swipeTime per frame, so swipeTime 0.5 at 60 fps takes about 30
		// frames; the line after the loop snaps to the exact end.
		for (float t = 0; t < 1; t += 1.0f/swipeTime*Time.deltaTime) {
			GetComponent<RectTransform>().offsetMin = new Vector2 (Mathf.Lerp (begin, end, t), 0);
			yield return new WaitForEndOfFrame();
		}
		GetComponent<RectTransform>().offsetMin = new Vector2 (end, 0);
	}
}
