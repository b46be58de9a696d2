/*
 * Tests the level scripts through the stub engine. Each test builds objects, writes their
 * serialized fields with Scene.Set, runs Start and Update with Scene.Frame, and sends trigger and
 * mouse events with SendMessage. It then checks fields, transforms, health or the loaded level
 * name. The scene list, input, time, fog colour and level name are all static, so tests must run
 * one after another.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the stand-in has one scene
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class ScriptTests {

	public ScriptTests() {
		// xUnit creates a new instance for each test, so the scene list and the level name are
		// emptied before every test.
		Scene.Clear();
	}

	static GameObject Player( Vector3 position = default ) {
		GameObject player = new GameObject( "Player" );
		player.transform.position = position;
		// The stub's Raycast checks the first Collider on each object, so this makes the player a
		// 1×1×1 box around its position.
		player.AddComponent<CharacterController>();
		Scene.Set( player.AddComponent<PlayerHealth>(), ( "healthPoints", 10f ) );
		return player;
	}

	static float Health( GameObject player ) {
		// Scene.Get returns a boxed value, and this cast expects the healthPoints field to hold a
		// float.
		return (float)Scene.Get( player.GetComponent<PlayerHealth>(), "healthPoints" );
	}

	// a LaserBeam 5 above the origin, with a beam prefab of three vertices
	static LaserBeam Emitter( Material material, Color colour, float range ) {
		GameObject prefab = new GameObject( "Beam" );
		prefab.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new Vector3[ 3 ] };
		prefab.AddComponent<Renderer>();
		GameObject emitter = new GameObject( "Emitter" );
		emitter.transform.position = new Vector3( 0, 5, 0 );
		return Scene.Set( emitter.AddComponent<LaserBeam>(), ( "beam", prefab ), ( "material", material ), ( "colour", colour ), ( "damage", 2f ), ( "radius", 0.5f ), ( "range", range ), ( "rotation", 0.01f ) );
	}

	[Fact]
	public void MovementWalksAlongThePlayersAxesWhileAKeyIsHeld() {
		GameObject player = new GameObject( "Player" );
		player.transform.rotation = new Quaternion( 0, 1, 0, 0 );	// turned round
		Scene.Set( player.AddComponent<Movement>(), ( "movementSpeed", 2 ) );
		// A half turn about y makes W walk along -z and A along +x. The first two frames with W
		// held move 2 × 0.5 each, to z -2. In the third, W is released and A moves x to 1.
		Scene.Frame( 0.5f, new[] { KeyCode.W } );
		Scene.Frame( 0.5f );
		Scene.Frame( 0.5f, new[] { KeyCode.A }, new[] { KeyCode.W } );
		Assert.Equal( new Vector3( 1, 0, -2 ), player.transform.position );
	}

	[Fact]
	public void MovementCancelsOppositeKeysHeldTogether() {
		GameObject player = new GameObject( "Player" );
		Scene.Set( player.AddComponent<Movement>(), ( "movementSpeed", 2 ) );
		// W cancels S and A cancels D, so the first frame goes nowhere. After W and A are
		// released, S and D move the player to (1, 0, -1) in the second frame.
		Scene.Frame( 0.5f, new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D } );
		Scene.Frame( 0.5f, null, new[] { KeyCode.W, KeyCode.A } );
		Assert.Equal( new Vector3( 1, 0, -1 ), player.transform.position );
	}

	[Fact]
	public void PlayerHealthKillsThePlayerOnceAtZero() {
		GameObject player = Player();
		GameObject camera = new GameObject( "Main Camera" );
		camera.transform.parent = player.transform;
		MouseLook[] looks = { player.AddComponent<MouseLook>(), camera.AddComponent<MouseLook>() };
		player.GetComponent<PlayerHealth>().takeDamage( 9f );
		Scene.Frame( 0.1f );
		Assert.True( player.GetComponent<CharacterController>().enabled );
		Assert.Null( Application.loadedLevelName );
		StringWriter output = new StringWriter();
		// Capturing the console catches the stub's print from the death frame.
		System.Console.SetOut( output );
		player.GetComponent<PlayerHealth>().takeDamage( 1f );
		Scene.Frame( 0.1f );
		// Both MouseLooks are off, including the camera's, which is reached as a child of the
		// player.
		Assert.False( player.GetComponent<CharacterController>().enabled || looks[0].enabled || looks[1].enabled );
		Assert.Contains( "Player died!", output.ToString() );
		Assert.Equal( "RGB_Death", Application.loadedLevelName );
	}

	[Fact]
	public void LaserDamagesThePlayerInItsRay() {
		GameObject player = Player( new Vector3( 0, 0, 5 ) );
		GameObject laser = new GameObject( "Laser" );
		laser.AddComponent<LineRenderer>();
		Scene.Set( laser.AddComponent<Laser>(), ( "damage", 4f ) );
		// The ray from the origin along +z enters the player's box, which spans z 4.5 to 5.5.
		// Damage 4 leaves 6 of 10.
		Scene.Frame( 0.1f );
		Assert.Equal( 6f, Health( player ) );
	}

	[Fact]
	public void LaserEndsItsLineAtWhatItHitsOrAtMaxRange() {
		GameObject player = Player( new Vector3( 0, 0, 6 ) );
		GameObject crate = new GameObject( "Crate" );
		crate.transform.position = new Vector3( 0, 0, 3 );
		Collider box = crate.AddComponent<MeshCollider>();
		GameObject laser = new GameObject( "Laser" );
		LineRenderer line = laser.AddComponent<LineRenderer>();
		Laser script = Scene.Set( laser.AddComponent<Laser>(), ( "maxRange", 50f ) );
		Scene.Frame( 0.1f );
		// The crate's box spans z 2.5 to 3.5, so the ray stops at 2.5, and the player at z 6
		// behind it takes no damage.
		Assert.Equal( new Vector3( 0, 0, 2.5f ), line.GetPosition( 1 ) );
		Assert.Equal( 2.5f, Scene.Get( script, "range" ) );
		Assert.Equal( 10f, Health( player ) );
		// The chained assignment turns off both colliders, so nothing is hit and the line runs the
		// full 50 along +z.
		box.enabled = player.GetComponent<CharacterController>().enabled = false;
		Scene.Frame( 0.1f );
		Assert.Equal( new Vector3( 0, 0, 50 ), line.GetPosition( 1 ) );
	}

	[Fact]
	public void LaserBeamHangsAColouredBeamAndSweepsItOverThePlayer() {
		GameObject player = Player();
		Material material = new Material();
		Color red = new Color( 1, 0, 0 );
		LaserBeam script = Emitter( material, red, 8f );
		Scene.Frame( 0.1f );
		Assert.Equal( 8f, Health( player ) );
		object rotW = Scene.Get( script, "rotW" );
		Scene.Frame( 0.1f );
		Assert.Equal( rotW, Scene.Get( script, "rotW" ) );	// w sweeps on from 1
		Transform container = GameObject.Find( "Beam Container" ).transform;
		GameObject beam = GameObject.Find( "Beam(Clone)" );
		Assert.Equal( new Vector3( 0, 4.5f, 0 ), container.position );
		// The beam is scaled to the radius across and to the range along y.
		Assert.Equal( new Vector3( 0.5f, 8, 0.5f ), beam.transform.localScale );
		Assert.Same( material, beam.renderer.material );
		// There is one red per vertex of the three-vertex prefab mesh.
		Assert.Equal( new[] { red, red, red }, beam.GetComponent<MeshFilter>().mesh.colors );
		for( int i = 0 ; i < 20 && container.rotation == Quaternion.identity ; i++ ) {
			Scene.Frame( 0.1f );
		}
		Assert.NotEqual( Quaternion.identity, container.rotation );
	}

	[Fact]
	public void LaserBeamWithNegativeRangeHasNoLimit() {
		GameObject player = Player( new Vector3( 0, -1000, 0 ) );
		Emitter( null, default, -1f );
		Scene.Frame( 0.1f );
		// The stub's Raycast drops any hit beyond maxDistance, so this hit 1000 below can happen
		// only if the negative range gives way to a larger limit.
		Assert.Equal( 8f, Health( player ) );
		Assert.Equal( 1000f, GameObject.Find( "Beam(Clone)" ).transform.localScale.y );
	}

	[Fact]
	public void LightMeshMakesATriggerThatDamagesOnlyThePlayerOnEnterAndStay() {
		GameObject player = Player();
		GameObject zone = new GameObject( "Zone" );
		Scene.Set( zone.AddComponent<LightMesh>(), ( "lightMesh", new GameObject( "Light" ) ), ( "damage", 2f ), ( "nameToCheck", "Player" ) );
		Scene.Frame( 0.1f );
		GameObject light = GameObject.Find( "Light(Clone)" );
		MeshCollider collider = light.GetComponent<MeshCollider>();
		Assert.True( light.transform.parent == zone.transform && collider.isTrigger && collider.convex );
		Assert.False( light.GetComponent<Rigidbody>().useGravity );
		// Component.name is its object's name, so a collider on Crate fails the Player name check
		// and does no damage.
		light.SendMessage( "OnTriggerEnter", new GameObject( "Crate" ).AddComponent<MeshCollider>() );
		Assert.Equal( 10f, Health( player ) );
		light.SendMessage( "OnTriggerEnter", player.GetComponent<CharacterController>() );
		// Enter and stay each deal 2, taking health from 10 to 6.
		light.SendMessage( "OnTriggerStay", player.GetComponent<CharacterController>() );
		Assert.Equal( 6f, Health( player ) );
	}

	[Fact]
	public void ExitPadLoadsItsSceneWhenEntered() {
		GameObject pad = new GameObject( "Exit" );
		Scene.Set( pad.AddComponent<ExitPad>(), ( "sceneToLoad", "RGB_Level2" ) );
		pad.SendMessage( "OnTriggerEnter", Player().GetComponent<CharacterController>() );
		Assert.Equal( "RGB_Level2", Application.loadedLevelName );
	}

	[Fact]
	public void TransitScreenButtonGrowsUnderTheMouseAndLoadsOnClick() {
		GameObject button = new GameObject( "Button" );
		Scene.Set( button.AddComponent<TransitScreenButton>(), ( "levelToLoad", "RGB_Level1" ) );
		Scene.Frame( 0.1f );
		button.SendMessage( "OnMouseOver" );
		Assert.Equal( new Vector3( 1, 1, 3 ), button.transform.localScale );
		button.SendMessage( "OnMouseExit" );
		Assert.Equal( new Vector3( 1, 1, 1 ), button.transform.localScale );
		button.SendMessage( "OnMouseDown" );
		Assert.Equal( "RGB_Level1", Application.loadedLevelName );
	}

	[Fact]
	public void FogColourPicksEachOfItsFiveColours() {
		FogColour fog = new GameObject( "Fog" ).AddComponent<FogColour>();
		Color[] colours = { fog.Blue = new Color( 0, 0, 1 ), fog.Red = new Color( 1, 0, 0 ), fog.Green = new Color( 0, 1, 0 ), fog.Yellow = new Color( 1, 1, 0 ), fog.Orange = new Color( 1, 0.5f, 0 ) };
		// If each frame picks a colour uniformly, the chance that some colour never comes up in
		// 200 frames is about 5 × 0.8^200, far below 1e-18.
		Color[] picked = Enumerable.Range( 0, 200 ).Select( i => { Scene.Frame( 0.1f ); return RenderSettings.fogColor; } ).ToArray();
		// Set equality means all five colours were picked and nothing else.
		Assert.True( picked.ToHashSet().SetEquals( colours ) );
	}
}
