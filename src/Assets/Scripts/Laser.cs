/*
 * Casts a ray each frame along the object's forward axis. If the first hit has the checked name,
 * it damages that object's PlayerHealth. Otherwise it resizes the LineRenderer to the hit
 * distance, or to maxRange when nothing is hit.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	
	private LineRenderer lr;
	
	[SerializeField] protected float damage = 5f;
	[SerializeField] protected string nameToCheck = "Player";
	[SerializeField] protected float maxRange = 1000f;
	[SerializeField] protected float range = 1f;

	// Use this for initialization
	void Start () {
		lr = GetComponent<LineRenderer>();
		
		// A range left at its default of 1 is treated as unset and replaced by maxRange.
		if( range == 1f ) {
			range = maxRange;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( castRay( transform.position, transform.forward ) == true ) {
			damagePlayer();
		}
	}
	
	private bool castRay( Vector3 pos, Vector3 dir ) {
		Ray ray = new Ray( pos, dir );
		RaycastHit hit;
		
		bool result = Physics.Raycast( ray, out hit, range );
		
		// range shrinks to the last hit distance, so a miss retries at maxRange. This lets the
		// beam grow back when an obstacle moves away.
		if( result == false ) {
			range = maxRange;
			result = Physics.Raycast( ray, out hit, range );
		}
		
		if( result == true ) {
			if( hit.transform.name == nameToCheck ) {
				return true;
			} else {
				modLineRenderer( hit );
				return false;
			}
		}
		
		modLineRenderer();
		return false;
	}
	
	private void damagePlayer() {
		
		print( transform.name + " is damaging player!" );
		
		GameObject player = GameObject.Find( nameToCheck );
		PlayerHealth health = player.GetComponent<PlayerHealth>();
		
		health.takeDamage( damage );
	}
	
	private void modLineRenderer( RaycastHit hit ) {
		if( maxRange < hit.distance ) {
			range = maxRange;
		} else {
			range = hit.distance;
		}
		
		// Point 1 is placed hit.distance along local z. For example, a wall 12 units ahead sets it
		// to (0,0,12).
		Vector3 endPoint = new Vector3( 0f, 0f, hit.distance );
		
		lr.SetPosition( 1, endPoint );
	}
	
	private void modLineRenderer() {
		Vector3 endPoint = new Vector3( 0f, 0f, maxRange );
		
		lr.SetPosition( 1, endPoint );
	}
}
