/*
 * Moves this object along its local axes with W, A, S and D. readDirection sets a flag when a key
 * is pressed and clears it when released. moveObject then translates by movementSpeed units per
 * second for each flag set. Update calls them in that order so a press moves the object in the
 * same frame.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	[SerializeField] protected int movementSpeed = 1;
	[SerializeField] protected int rotationSpeed = 1;
	private bool isLeft;
	private bool isRight;
	private bool isForward;
	private bool isBack;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		readDirection();
		
		moveObject();
	}
	
	private void readDirection() {
		
		// Flags change only on press and release, so a key already held when this component
		// becomes active is not seen until it is pressed again.
		if( Input.GetKeyDown( KeyCode.W ) ) {
			isForward = true;
		} else if( Input.GetKeyUp( KeyCode.W ) ) {
			isForward = false;
		}
		
		if( Input.GetKeyDown( KeyCode.S ) ) {
			isBack = true;
		} else if( Input.GetKeyUp( KeyCode.S ) ) {
			isBack = false;
		}
		
		if( Input.GetKeyDown( KeyCode.A ) ) {
			isLeft = true;
		} else if( Input.GetKeyUp( KeyCode.A ) ) {
			isLeft = false;
		}
		
		if( Input.GetKeyDown( KeyCode.D ) ) {
			isRight = true;
		} else if( Input.GetKeyUp( KeyCode.D ) ) {
			isRight = false;
		}
	}
	
	private void moveObject() {
		print ("Speed is " + movementSpeed);
		print ("delta time is " + Time.deltaTime);
		print ("distance moved is " + (movementSpeed*Time.deltaTime) );
		
		// Opposite keys cancel, so with W and S both held neither branch runs. Diagonals combine:
		// W and D at speed 1 move about 1.41 units per second.
		if( isForward && !isBack ) {
			transform.Translate( Vector3.forward * Time.deltaTime * movementSpeed );
		}
		
		if( isBack && !isForward ) {
			transform.Translate( Vector3.back * Time.deltaTime * movementSpeed );
		}
		
		if( isLeft && !isRight ) {
			transform.Translate( Vector3.left * Time.deltaTime * movementSpeed );
		}
		
		if( isRight && !isLeft ) {
			transform.Translate( Vector3.right * Time.deltaTime * movementSpeed );
		}
	}
}
