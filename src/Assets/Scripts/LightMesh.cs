/*
 * On start, instantiates the lightMesh prefab at this object's position and rotation as a child
 * and turns it into a damage zone. It gets a convex trigger MeshCollider, a gravity-free
 * Rigidbody, and a LightTrigger given this object's name and damage settings.
 */
using UnityEngine;

public class LightMesh : MonoBehaviour {
	
	[SerializeField] protected GameObject lightMesh;
	[SerializeField] protected float damage = 1f;
	[SerializeField] protected string nameToCheck = string.Empty;

	// Use this for initialization
	void Start () {
		createLightMesh();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void createLightMesh() {
		Vector3 pos = gameObject.transform.position;
		Quaternion quat = gameObject.transform.rotation;
		
		GameObject lightObj = Instantiate( lightMesh, pos, quat ) as GameObject;
		lightObj.transform.parent = transform;
		
		createMeshCollider( lightObj );
		createRigidBody( lightObj );
		createTriggerScript( lightObj );
	}
	
	private void createMeshCollider( GameObject obj ) {
		obj.AddComponent<MeshCollider>();
		MeshCollider meshCol = obj.GetComponent<MeshCollider>();
		
		// A MeshCollider must be convex to act as a trigger. The Rigidbody lets trigger events
		// fire against colliders that have none.
		meshCol.isTrigger = true;
		meshCol.convex = true;
	}
	
	private void createRigidBody( GameObject obj ) {
		obj.AddComponent<Rigidbody>();
		Rigidbody rBody = obj.GetComponent<Rigidbody>();
		
		rBody.useGravity = false;
	}
	
	private void createTriggerScript( GameObject obj ) {
		obj.AddComponent<LightTrigger>();
		LightTrigger lTrig = obj.GetComponent<LightTrigger>();
		
		// The name and damage are copied into LightTrigger once at creation, so later changes here
		// do not reach it.
		lTrig.setNameToCheck( nameToCheck );
		lTrig.setDamage( damage );
	}
}
