/*
 * Damages the object named nameToCheck through its PlayerHealth while it touches this trigger. The
 * damage and name are set by LightMesh through the two setters.
 */
using UnityEngine;

public class LightTrigger : MonoBehaviour {
	
	[SerializeField] private float damage;
	
	[SerializeField] private string nameToCheck = string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setNameToCheck( string name ) {
		nameToCheck = name;
	}
	
	public void setDamage( float damage ) {
		this.damage = damage;
	}
	
	void OnTriggerEnter( Collider other ) {
		if( other.name == nameToCheck ) {
			damagePlayer();
		}
	}
	
	/// <summary>
	/// OnTriggerStay repeats every physics step while the colliders overlap, so total damage grows
	/// with time spent inside. Enter adds one hit on first contact.
	/// </summary>
	void OnTriggerStay( Collider other ) {
		if( other.name == nameToCheck ) {
			damagePlayer();
		}
	}
	
	public void damagePlayer() {
		// The target is found by name rather than taken from other, so the first object with that
		// name is hit.
		GameObject player = GameObject.Find( nameToCheck );
		PlayerHealth script = player.GetComponent<PlayerHealth>();
		
		script.takeDamage( damage );
	}
}
