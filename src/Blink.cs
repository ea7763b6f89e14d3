using UnityEngine;
using UnityEngine.UI;

// Faz o aviso piscar enquanto o script está ativo.
public class Blink : MonoBehaviour {
	public float time;	// Blink period in seconds

	void Update () {
		// Shown in the first half of each period of the global clock, hidden in the second.
		GetComponent<Image> ().enabled = Time.time % time < time / 2;
	}
}
