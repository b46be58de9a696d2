/*
 * Makes this object a clickable button. Clicking loads levelToLoad, hovering sets its z scale to
 * 3, and leaving restores the scale saved in Start.
 */
using UnityEngine;

public class TransitScreenButton : MonoBehaviour {
	
	[SerializeField] private string levelToLoad;
	
	Vector3 objScale;

	// Use this for initialization
	void Start () {
		objScale = gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown() {
		Application.LoadLevel( levelToLoad );
	}
	
	void OnMouseOver() {
		
		Vector3 scale = gameObject.transform.localScale;
		
		// The z scale is set rather than multiplied, so repeated OnMouseOver calls each frame do
		// not keep growing it.
		scale = new Vector3( scale.x, scale.y, 3 );
		
		gameObject.transform.localScale = scale;
		
	}
	
	void OnMouseExit() {
		gameObject.transform.localScale = objScale;
	}
}
