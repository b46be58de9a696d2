/*
 * Builds a coloured beam hanging below this object and damages the object named nameToCheck while
 * a ray along the beam hits it first. Start creates a container at the object's lower edge and
 * parents a scaled beam prefab to it. It also picks a random drift sign for each rotation
 * component. Each Update raycasts down the container, then wobbles the container's rotation so the
 * beam sways within limits.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour {
	private GameObject beamContainer;
	
	[SerializeField] protected GameObject beam;
	[SerializeField] protected Material material;
	[SerializeField] protected Color colour;
	
	private float rotW;
	private float rotX;
	private float rotY;
	private float rotZ;
	
	[SerializeField] protected float damage = 1f;
	[SerializeField] protected string nameToCheck = "Player";
	[SerializeField] protected float radius = 1f;
	[SerializeField] protected float range = 1f;
	[SerializeField] protected float rotation = 0.1f;

	// Use this for initialization
	void Start () {
		
		// A negative range means unlimited, so Physics.Raycast then has no distance cap.
		if( range < 0 ) {
			range = Mathf.Infinity;
		}
		
		createLightBeam();
		randomiseRotation();
	}
	
	// Update is called once per frame
	void Update () {
		// The ray leaves the container along its local -up, toward where the beam is drawn, so it
		// follows the sway applied by rotateBeam.
		if( castRay( beamContainer.transform.position, -beamContainer.transform.up ) == true ) {
			print ("Laser is damaging player");
			damagePlayer();
		}
		
		rotateBeam();
	}
	
	private bool castRay( Vector3 pos, Vector3 dir ) {
		
		Ray ray = new Ray( pos, dir );
		RaycastHit hit;
		
		bool result = Physics.Raycast( ray, out hit, range );
		
		if( result == true && hit.transform.name == nameToCheck ) {
			return true;
		}
		
		return false;
	}
	
	private void createLightBeam() {
		beamContainer = new GameObject( "Beam Container" );
		beamContainer.transform.parent = transform;
		
		// The origin sits half the object's y scale below its position along its up axis. For
		// example, a y scale of 4 puts it 2 units down.
		Vector3 origin = transform.position - transform.up*transform.localScale.y*0.5f;
		
		beamContainer.transform.position = origin;
		
		Quaternion quatIdentity = Quaternion.identity;
		
		// an unlimited beam is drawn as far as a laser's maxRange
		float length = ( range == Mathf.Infinity ) ? 1000f : range;
		
		// The instance is placed length units below the origin in world y, whatever the object's
		// rotation.
		Vector3 pos = origin - new Vector3( 0, length, 0 );
		
		GameObject beamInstance = Instantiate( beam, pos, quatIdentity ) as GameObject;
		beamInstance.transform.parent = beamContainer.transform;
		
		beamInstance.transform.localScale = new Vector3( radius, length, radius );
		
		beamInstance.renderer.material = material;
		
		// Every vertex gets colour. Reading .mesh gives this instance its own mesh copy, so other
		// beams keep their colours.
		Mesh mesh = beamInstance.GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		Color[] beamColours = new Color[ vertices.Length ];
		
		for( int i=0 ; i<vertices.Length ; i++ ) {
			beamColours[i] = colour;
		}
		
		mesh.colors = beamColours;
	}
	
	private void damagePlayer() {
		GameObject player = GameObject.Find( nameToCheck );
		PlayerHealth health = player.GetComponent<PlayerHealth>();
		
		health.takeDamage( damage );
	}
	
	private void randomiseRotation() {
		// Random.Range(0,2) yields 0 or 1, so each component starts drifting with a sign of -1 or
		// +1.
		int randNum = Random.Range( 0,2 );
		
		print( "randNum = " + randNum );
		
		rotW = ( randNum == 0 ) ? -1f : +1f;
		
		randNum = Random.Range( 0,2 );
		
		print( "randNum = " + randNum );
		
		rotX = ( randNum == 0 ) ? -1f : +1f;
		
		randNum = Random.Range( 0,2 );
		
		print( "randNum = " + randNum );
		
		rotY = ( randNum == 0 ) ? -1f : +1f;
		
		randNum = Random.Range( 0,2 );
		
		print( "randNum = " + randNum );
		
		rotZ = ( randNum == 0 ) ? -1f : +1f;
	}
	
	private void rotateBeam() {
		
		print( "rotatin beam" );
		
		Quaternion rotObject = beamContainer.transform.rotation;
		
		// Each component is nudged by sign * rotation * a random step from 0 to 4. With rotation
		// 0.1, a component moves at most 0.4 per frame.
		int ran = Random.Range( 0,5 );
		rotObject.w += rotW * rotation * ran;
		
		ran = Random.Range( 0,5 );
		rotObject.x += rotX * rotation * ran;
		
		ran = Random.Range( 0,5 );
		rotObject.y += rotY * rotation * ran;
		
		ran = Random.Range( 0,5 );
		rotObject.z += rotZ * rotation * ran;
		
		beamContainer.transform.rotation = rotObject;
		print( "beamContainer Quad = " + beamContainer.transform.rotation );
		
		// w is 1 at rest
		if( rotObject.w >= 1.2 || rotObject.w <= 0.8 ) {
			rotW = -rotW;
		}
		
		// x, y and z swing around 0. Crossing ±0.2, or w leaving 0.8 to 1.2, flips that sign so
		// later frames drift back toward rest.
		if( rotObject.x >= 0.2 || rotObject.x <= -0.2 ) {
			rotX = -rotX;
		}
		
		if( rotObject.y >= 0.2 || rotObject.y <= -0.2 ) {
			rotY = -rotY;
		}
		
		if( rotObject.z >= 0.2 || rotObject.z <= -0.2 ) {
			rotZ = -rotZ;
		}
		
		print( "rotated beam" );
	}
}
