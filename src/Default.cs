using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Default {
	// Animações usadas por vários scripts.
	public static class Methods {
		// Moves localScale from start to end over time and ends exactly on end.
		public static IEnumerator Rescale (Transform transform, Vector3 start, Vector3 end, float time) {
			for (float t = 0; t < 1; t += Time.deltaTime / time) {
				transform.localScale = Vector3.Lerp (start, end, t);
				yield return new WaitForEndOfFrame ();
			}
			transform.localScale = end;
		}

		// Shows the graphic, waits waitTime, then fades it over fadeTime: out when fadeOut, else in.
		public static IEnumerator FadeUI (Graphic graphic, float fadeTime, float waitTime, bool fadeOut) {
			Color begin = graphic.color, end = begin;
			begin.a = fadeOut ? 1 : 0;
			end.a = 1 - begin.a;
			graphic.color = begin;
			yield return new WaitForSeconds (waitTime);
			for (float t = 0; t < 1; t += Time.deltaTime / fadeTime) {
				graphic.color = Color.Lerp (begin, end, t);
				yield return new WaitForEndOfFrame ();
			}
			graphic.color = end;
		}
	}
}
