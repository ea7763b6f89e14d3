using UnityEngine;

public class Connect : MonoBehaviour {
	public GameObject[] columnA;	// Top					
	public GameObject[] columnB;	// Bottom
	public float lineWidth;			// Width of the final line
	public Material lineMaterial;
	GameObject line;
	
	void Start () {
		
	}
	void Update () {
		if (line != null) {
			// Move end of LineRenderer to mousePosition
			var mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			mousePos.z = 0;
			line.GetComponent<LineRenderer> ().SetPosition (1, mousePos);
		}
		// Releasing the button anywhere discards an unfinished line; EndLineDraw clears the
		// reference first to keep a finished line.
		if ( Input.GetMouseButtonUp(0)) {
			Destroy(line);
			line = null;
		}
	}
	
	public void BeginLineDraw (int i) {
		// Instanciate the LineRenderer and input its initial position
		var obj = new GameObject("Line");
		obj.AddComponent<LineRenderer>();
		obj.GetComponent<LineRenderer> ().SetWidth (lineWidth, lineWidth);
		obj.GetComponent<LineRenderer> ().material = lineMaterial;		
		
		// Receive a position without a z coordinate
		var scrPos = Camera.main.ScreenToWorldPoint (columnA[i].transform.FindChild ("Image").position);
		scrPos.z = 0;
		
		// Both ends start at the same point until the pointer moves.
		obj.GetComponent<LineRenderer> ().SetPositions (new Vector3[] { scrPos, scrPos });
		
		line = obj;
	}
	
	public void EndLineDraw (int i) {
		// Final position of the line will be updated
		var scrPos = Camera.main.ScreenToWorldPoint (columnB[i].transform.FindChild ("Image").position);
		scrPos.z = 0;
		// Throws if no line was begun, since line would be null.
		line.GetComponent<LineRenderer>().SetPosition(1, scrPos );
		
		line = null;
	}

}
