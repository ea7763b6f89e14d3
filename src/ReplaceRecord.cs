/*
 * Replaces "###" in this object's text with the saved record.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplaceRecord : MonoBehaviour {
	
	void Start () {
		Text txt = GetComponent<Text> ();
		txt.text = txt.text.Replace ("###", Save.instance.Record.ToString());
	}
}
