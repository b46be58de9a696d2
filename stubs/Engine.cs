// Stand-in for the Unity engine (not Unity's code): the scene, its frame loop, ray casts and the static services that the scripts call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// the engine's part, played by the host: one scene, its frames and its serialized fields
public static class Scene {
	internal static List<GameObject> objects = new List<GameObject>();

	public static void Clear() {
		objects.Clear();
		Application.loadedLevelName = null;
	}

	// one frame: Start on each enabled script before its first Update, then Update on every enabled script
	public static void Frame( float deltaTime, KeyCode[] down = null, KeyCode[] up = null ) {
		Time.deltaTime = deltaTime;
		Input.down = down;
		Input.up = up;
		MonoBehaviour[] scripts = objects.SelectMany( o => o.components.OfType<MonoBehaviour>() ).ToArray();
		foreach( MonoBehaviour script in scripts.Where( s => s.enabled && !s.started ) ) {
			script.started = true;
			script.Call( "Start", null );
		}
		foreach( MonoBehaviour script in scripts.Where( s => s.enabled ) ) {
			script.Call( "Update", null );
		}
		Input.down = Input.up = null;
	}

	// serialized fields, as the scene hands them to the script
	public static T Set<T>( T target, params (string, object)[] fields ) where T : Object {
		foreach( (string field, object value) in fields ) {
			Field( target, field ).SetValue( target, value );
		}
		return target;
	}

	public static object Get( Object target, string field ) {
		return Field( target, field ).GetValue( target );
	}

	static FieldInfo Field( Object target, string field ) {
		return target.GetType().GetField( field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
	}
}

public static class Physics {

	// the nearest enabled collider along the ray within the distance, each a box of its object's localScale
	public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance ) {
		hitInfo = new RaycastHit();
		float nearest = maxDistance;
		foreach( GameObject o in Scene.objects ) {
			Collider collider = o.GetComponent<Collider>();
			float distance = collider != null && collider.enabled ? entry( ray, o.transform ) : -1f;
			if( distance > 0f && distance <= nearest ) {
				nearest = distance;
				hitInfo.transform = o.transform;
				hitInfo.distance = distance;
			}
		}
		return hitInfo.transform != null;
	}

	// where the ray enters the box; not above 0 when it starts inside or misses
	static float entry( Ray ray, Transform box ) {
		float near = float.NegativeInfinity;
		float far = float.PositiveInfinity;
		for( int i = 0 ; i < 3 ; i++ ) {
			float half = System.Math.Abs( box.localScale[i] ) * 0.5f;
			float offset = ray.origin[i] - box.position[i];
			float a = ( -half - offset ) / ray.direction[i];
			float b = ( half - offset ) / ray.direction[i];
			near = System.Math.Max( near, System.Math.Min( a, b ) );
			far = System.Math.Min( far, System.Math.Max( a, b ) );
		}
		return near <= far ? near : -1f;
	}
}

public static class Input {
	internal static KeyCode[] down;
	internal static KeyCode[] up;

	public static bool GetKeyDown( KeyCode key ) {
		return down != null && down.Contains( key );
	}

	public static bool GetKeyUp( KeyCode key ) {
		return up != null && up.Contains( key );
	}
}

public static class Time {
	public static float deltaTime { get; internal set; }
}

public static class Random {
	static System.Random generator = new System.Random();

	// max excluded
	public static int Range( int min, int max ) {
		return generator.Next( min, max );
	}
}

public static class Mathf {
	public const float Infinity = float.PositiveInfinity;
}

public static class RenderSettings {
	public static Color fogColor;
}

public static class Application {
	public static string loadedLevelName { get; internal set; }

	// no scene files exist: the level's name is recorded
	public static void LoadLevel( string name ) {
		// Unlike Unity, which replaces the scene's objects, the current objects stay and keep
		// getting Start and Update.
		loadedLevelName = name;
	}
}
