/*
 * Drives one level button on the map. Start compares the level stored under this object's name in
 * the scene's cover JSON with saved progress. Earlier levels are shown, the current level pulses,
 * and a just-unlocked level first shrinks and regrows. Challenge buttons skip the check and pulse
 * at once. Clicking a visible button disables its collider and, after half the animation time,
 * carries the object into a cover scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// Script que ativa o botão no mapa para cada exercício
public class MapButton : MonoBehaviour {
	public float animTime;
	Vector3 startScale;

	[Range(0.0f, 1.0f)]
	public float magnification;

    public bool challenge;


    // Use this for initialization
    void Start () {
        startScale = transform.localScale;
        if (challenge)
        {
            StartAnim();
            return;
        }

		// Verifica se o player passou de fase ou não
		var JSON = LitJson.JsonMapper.ToObject(Resources.Load<TextAsset> ("Database/Content Covers/" + SceneManager.GetActiveScene().name).text);
		
		int level = int.Parse (JSON["Covers"][this.gameObject.name]["level"].ToString ());
		int playerLvl = Save.instance.Progress;
		
		// Verify if this level will be disabled or enabled
		GetComponent<SpriteRenderer> ().enabled = level < playerLvl;
		
		if (level == playerLvl) {
			if (Save.instance.unlocked) {
				StartCoroutine(Unlock ());
				Save.instance.unlocked = false;
				// Unlock takes 2 * animTime to shrink and regrow, so the pulse starts once it
				// ends.
				Invoke ("StartAnim", 2*animTime);
			} else
				StartAnim ();
		}
	}

	void StartAnim () {
		// Show icon
		GetComponent<SpriteRenderer> ().enabled = true;

		// With magnification 0.8, a scale of (1,1,1) pulses down to (0.8,0.8,1) and back.
		Vector3 endScale = new Vector3 (magnification, magnification, 1);
		StartCoroutine (Animation(startScale, Vector3.Scale (startScale, endScale), animTime, true));
	}

	IEnumerator Unlock () {
		// Hide joystick
		StartCoroutine (Default.Methods.Rescale (transform, startScale, Vector3.zero, animTime));
		yield return new WaitForSeconds(animTime);
		StartCoroutine (Default.Methods.Rescale (transform, Vector3.zero, startScale, animTime));
		GetComponent<SpriteRenderer> ().enabled = true;
		transform.GetChild (0).gameObject.SetActive (false);
	}

	void OnMouseUpAsButton () {
		StopAllCoroutines ();
		Vector3 endScale = startScale;
		// Dividing by magnification enlarges the button for click feedback; 0.8 gives 1.25 times.
		endScale.x *= (1.0f/magnification);
		endScale.y *= (1.0f/magnification);
		StartCoroutine (Animation (startScale, endScale, animTime/2, false));

		if (GetComponent<SpriteRenderer> ().enabled) {
			GetComponent<Collider2D> ().enabled = false;
            if (!challenge) // joystick
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
			Invoke ("LoadLevel", animTime/2);
		}
	}

	void LoadLevel () {
		if (GetComponent<SpriteRenderer> ().enabled) {
			transform.SetParent (null);
			DontDestroyOnLoad (this);
			if (this.gameObject.name == "Test IV") {
				SceneManager.LoadScene ("Scenes/Content Covers/ReviewTest");
                Destroy(gameObject, animTime / 2);
            } else {
                string scenario = SceneManager.GetActiveScene().name;
                // Only the last path segment of the scene name selects the cover scene.
                if (scenario.Contains("/"))
                    scenario = scenario.Substring(scenario.LastIndexOf("/")+1);
                SceneManager.LoadScene ("Scenes/Content Covers/" + scenario);
			}
		}
	}

	IEnumerator Animation (Vector3 start, Vector3 end, float deltaTime, bool loop) {
		StartCoroutine (Default.Methods.Rescale (transform, start, end, deltaTime/2));
		yield return new WaitForSeconds(deltaTime/2);
		
		StartCoroutine (Default.Methods.Rescale (transform, end, start, deltaTime/2));
		if (loop) {
			yield return new WaitForSeconds(deltaTime/2);
			// Each cycle restarts itself, so the pulse runs until StopAllCoroutines in
			// OnMouseUpAsButton.
			StartCoroutine (Animation (start, end, deltaTime, loop));
		}
	}
}
