/*
 * Lets the player drag this object sideways with the mouse, moving opposite to the drag and
 * clamped between -edge and edge.
 */
using UnityEngine;

public class SwitchScreen : MonoBehaviour {
	public int numberofScreens;
	
	public float smoothSpeed;
	
	float edge;
	float posBuf;
	// Use this for initialization
	void Start () {
		// With orthographicSize 5 and 3 screens, edge is 5 * 9/16 * 2 = 5.625, and the object
		// starts at -edge.
		edge = Camera.main.orthographicSize*9f/16f*(numberofScreens-1);
		Vector3 vect = transform.position;
		vect.x = -edge;
		transform.position = vect; 
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
			posBuf = Input.mousePosition.x;
		
		if(Input.GetMouseButton(0))
		{
			float tempPos = Input.mousePosition.x;
			Vector3 trans = new Vector3();
			trans.x = tempPos-posBuf;
			transform.position -= trans*Time.deltaTime*smoothSpeed;
			posBuf = tempPos ;
		}
		//limit camera
		if(transform.position.x< -edge)
			transform.position = new Vector3(-edge, transform.position.y, transform.position.z);
		if(transform.position.x > edge)
			transform.position = new Vector3(edge, transform.position.y, transform.position.z);
	}
}
