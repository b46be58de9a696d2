// Stand-in for the Unity engine (not Unity's code): the value types that the scripts call.
namespace UnityEngine;

public record struct Vector3( float x, float y, float z ) {
	public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }
	public static Vector3 back { get { return new Vector3( 0, 0, -1 ); } }
	public static Vector3 left { get { return new Vector3( -1, 0, 0 ); } }
	public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }

	internal float this[ int i ] { get { return i == 0 ? x : i == 1 ? y : z; } }

	public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
	public static Vector3 operator -( Vector3 a, Vector3 b ) { return a + -b; }
	public static Vector3 operator -( Vector3 a ) { return a * -1f; }
	public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
}

/// <summary>
/// Here == compares the four fields exactly, while Unity's Quaternion == is approximate, based on
/// the dot product.
/// </summary>
public record struct Quaternion( float x, float y, float z, float w ) {
	public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }
}

public record struct Color( float r, float g, float b, float a = 1f );

public record struct Ray( Vector3 origin, Vector3 direction );

public struct RaycastHit {
	public Transform transform;
	public float distance;
}

public enum KeyCode { A, D, S, W }
