/*
 * Holds health that other scripts lower through takeDamage. Once health reaches zero or below,
 * Update disables movement and mouse look and loads the RGB_Death scene.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	
	[SerializeField] protected float healthPoints = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( checkIfDead() == true ) {
			
			CharacterController charCon = GetComponent<CharacterController>();
			charCon.enabled = false;
			
			MouseLook[] mLooks = GetComponentsInChildren<MouseLook>();
			
			// At least two MouseLook components must exist on this object or its children, and
			// only the first two are disabled.
			mLooks[0].enabled = false;
			mLooks[1].enabled = false;
			
			print ("Player died!");
			
			Application.LoadLevel( "RGB_Death" );
		}
	}
	
	public void takeDamage( float value ) {
		healthPoints -= value;
	}
	
	private bool checkIfDead() {
		
		if( healthPoints <= 0f ) {
			return true;
		}
		
		return false;
	}
}
