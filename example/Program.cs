// Plays the engine's part for one level: builds it from the real scripts, runs its frames and shows what happens.
using UnityEngine;

GameObject player = new GameObject( "Player" );
// The collider is kept to hand to the light and the pad below, since nothing here calls their
// trigger methods for them.
Collider body = player.AddComponent<CharacterController>();
// Scene.Set returns the script, so Show can read health back at each step.
PlayerHealth health = Scene.Set( player.AddComponent<PlayerHealth>(), ( "healthPoints", 30f ) );
Scene.Set( player.AddComponent<Movement>(), ( "movementSpeed", 2 ) );
player.AddComponent<MouseLook>();
GameObject camera = new GameObject( "Main Camera" );
// With the camera below the player, the player's death is expected to turn off the camera's
// MouseLook too.
camera.transform.parent = player.transform;
camera.AddComponent<MouseLook>();

// a laser across the path, and a beam sweeping over it
GameObject laser = new GameObject( "Laser" );
laser.transform.position = new Vector3( 5, 0, 5 );
// This is a quarter turn about y, so the stub's forward works out to (-1,0,0). The laser's ray
// runs from x 5 back across the player's path at z 5.
laser.transform.rotation = new Quaternion( 0, -0.7071068f, 0, 0.7071068f );
LineRenderer line = laser.AddComponent<LineRenderer>();
laser.AddComponent<Laser>();
GameObject beam = new GameObject( "Beam" );
beam.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new Vector3[ 4 ] };
beam.AddComponent<Renderer>();
LaserBeam laserBeam = new GameObject( "Emitter" ).AddComponent<LaserBeam>();
laserBeam.transform.position = new Vector3( 0, 4, 8 );
Scene.Set( laserBeam, ( "beam", beam ), ( "material", new Material() ), ( "colour", new Color( 1, 0, 0 ) ), ( "range", 10f ) );

Scene.Set( new GameObject( "Light Zone" ).AddComponent<LightMesh>(), ( "lightMesh", new GameObject( "Light" ) ), ( "damage", 4f ), ( "nameToCheck", "Player" ) );
GameObject pad = new GameObject( "Exit Pad" );
Scene.Set( pad.AddComponent<ExitPad>(), ( "sceneToLoad", "RGB_Level2" ) );
FogColour fog = new GameObject( "Fog" ).AddComponent<FogColour>();
fog.Blue = new Color( 0, 0, 1 );
fog.Red = new Color( 1, 0, 0 );
fog.Green = new Color( 0, 1, 0 );
fog.Yellow = new Color( 1, 1, 0 );
fog.Orange = new Color( 1, 0.5f, 0 );
GameObject button = new GameObject( "Button" );
Scene.Set( button.AddComponent<TransitScreenButton>(), ( "levelToLoad", "RGB_Transit" ) );

void Show( string step ) {
	System.Console.WriteLine( $"== {step}: player {player.transform.position}, health {Scene.Get( health, "healthPoints" )}, fog {RenderSettings.fogColor}, line end {line.GetPosition( 1 )}, level {Application.loadedLevelName}" );
}

// W held: the player walks through the laser and under the beam
Scene.Frame( 0.25f, new[] { KeyCode.W } );
// W is pressed but never released, so walking goes on. Its 21 frames of 2 × 0.25 take the player
// from z 0 to z 10.5.
for( int i = 0 ; i < 20 ; i++ ) {
	Scene.Frame( 0.25f );
	Show( "walk" );
}
// This copy was made by the light zone's Start in the first frame, named after its prefab plus
// (Clone).
GameObject light = GameObject.Find( "Light(Clone)" );
light.SendMessage( "OnTriggerEnter", body );
light.SendMessage( "OnTriggerStay", body );
Show( "light entered" );
pad.SendMessage( "OnTriggerEnter", body );
Show( "exit pad" );
button.SendMessage( "OnMouseOver" );
Show( "button scale " + button.transform.localScale );
button.SendMessage( "OnMouseExit" );
button.SendMessage( "OnMouseDown" );
Show( "button left, clicked, scale " + button.transform.localScale );
// Each pass deals damage through OnTriggerStay, and releasing W stops the walking. The loop ends
// once death loads RGB_Death.
while( Application.loadedLevelName != "RGB_Death" ) {
	light.SendMessage( "OnTriggerStay", body );
	Scene.Frame( 0.25f, null, new[] { KeyCode.W } );
	Show( "light" );
}
