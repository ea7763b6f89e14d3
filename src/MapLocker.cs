/*
 * Locks or unlocks a map region covering progress levels range.x to range.y. If a level was just
 * unlocked and progress equals range.x, the lock child shrinks away, then child 0 grows in and
 * pulses. Otherwise the region is enabled once progress reaches range.x. It also pulses while
 * progress lies inside the range.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapLocker : MonoBehaviour {
	public Vector2 range;
	public float magnification;
	public float animTime;
	
	void Start () {
		if (Save.instance.unlocked && Save.instance.Progress == range.x) {
			Save.instance.unlocked = false;
			StartCoroutine (Unlock ());
		}
		else {
			int level = Save.instance.Progress;
			SetState (range.x <= level, true);
			if (level >= range.x && level <= range.y)
				StartAnim ();
		}
	}

	/// <summary>
	/// The first Image found is toggled with the LoadScene component, while child 2 is active only
	/// when locked; locking with changeText also sets the label to "???".
	/// </summary>
	void SetState (bool b, bool changeText = false) {
		GetComponent<LoadScene>().enabled = b;
		GetComponentsInChildren<Image>()[0].enabled = b;
		transform.GetChild(2).gameObject.SetActive(!b);
		if (!b && changeText)
			 GetComponentInChildren<Text>().text = "???";
	}

	IEnumerator Unlock () {
		SetState (false);
		// Hide lock
		StartCoroutine (Default.Methods.Rescale (transform.GetChild(2), Vector3.one, Vector3.zero, animTime));
		yield return new WaitForSeconds (animTime);
		SetState (true);
		// Trigger joystick
		StartCoroutine (Default.Methods.Rescale (transform.GetChild(0), Vector3.zero, Vector3.one, animTime));
		yield return new WaitForSeconds (animTime);
		StartAnim ();
	}

	void StartAnim () {
		Vector3 endScale = new Vector3 (magnification, magnification, 1);
		StartCoroutine (Animation (Vector3.one, endScale, animTime, true));		
	}

	IEnumerator Animation (Vector3 start, Vector3 end, float deltaTime, bool loop) {
		StartCoroutine (Default.Methods.Rescale (transform.GetChild(0), start, end, deltaTime/2));
		yield return new WaitForSeconds(deltaTime/2);
		
		StartCoroutine (Default.Methods.Rescale (transform.GetChild(0), end, start, deltaTime/2));
		if (loop) {
			yield return new WaitForSeconds(deltaTime/2);
			StartCoroutine (Animation (start, end, deltaTime, loop));
		}
	}
}
