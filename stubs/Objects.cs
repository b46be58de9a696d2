// Stand-in for the Unity engine (not Unity's code): the objects and components that the scripts call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : System.Attribute {
}

public class Object {

	// a copy of the prefab object, with copies of its components, at the given place
	public static Object Instantiate( Object original, Vector3 position, Quaternion rotation ) {
		// This stub copies only a GameObject, without its children. Unity also accepts a component
		// and instantiates the whole hierarchy.
		GameObject prefab = (GameObject)original;
		GameObject copy = new GameObject( prefab.name + "(Clone)" );
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.transform.localScale = prefab.transform.localScale;
		foreach( Component component in prefab.components.Where( c => !( c is Transform ) ) ) {
			Component clone = (Component)component.MemberwiseClone();
			clone.gameObject = copy;
			if( clone is MeshFilter filter ) {
				filter.mesh = (Mesh)filter.mesh.MemberwiseClone();
			}
			copy.components.Add( clone );
		}
		return copy;
	}
}

public class GameObject : Object {
	public string name;
	public Transform transform { get; }
	internal List<Component> components = new List<Component>();

	public GameObject( string name ) {
		this.name = name;
		transform = AddComponent<Transform>();
		Scene.objects.Add( this );
	}

	public Renderer renderer { get { return GetComponent<Renderer>(); } }

	public static GameObject Find( string name ) {
		return Scene.objects.Find( o => o.name == name );
	}

	public T GetComponent<T>() {
		return components.OfType<T>().FirstOrDefault();
	}

	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add( component );
		return component;
	}

	// calls the method, private ones too, on each script of the object
	public void SendMessage( string methodName, object value = null ) {
		foreach( MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray() ) {
			script.Call( methodName, value );
		}
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public string name { get { return gameObject.name; } }

	public T GetComponent<T>() {
		return gameObject.GetComponent<T>();
	}

	// the object itself and all below it
	public T[] GetComponentsInChildren<T>() {
		IEnumerable<GameObject> children = Scene.objects.Where( o => o.transform.parent == transform );
		return gameObject.components.OfType<T>().Concat( children.SelectMany( o => o.transform.GetComponentsInChildren<T>() ) ).ToArray();
	}
}

public class Transform : Component {
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = new Vector3( 1, 1, 1 );
	/// <summary>
	/// Here the parent is a plain field: position stays in world space, and children do not follow
	/// their parent, unlike in Unity.
	/// </summary>
	public Transform parent;

	public Vector3 forward { get { return turn( Vector3.forward ); } }
	public Vector3 up { get { return turn( new Vector3( 0, 1, 0 ) ); } }

	// moves along the object's own axes
	public void Translate( Vector3 translation ) {
		position = position + turn( translation );
	}

	// turns a direction by the normalised rotation
	Vector3 turn( Vector3 v ) {
		Quaternion q = rotation;
		float n = System.MathF.Sqrt( q.x*q.x + q.y*q.y + q.z*q.z + q.w*q.w );
		Vector3 u = new Vector3( q.x, q.y, q.z ) * ( 1f / n );
		Vector3 t = cross( u, v ) * 2f;
		return v + t * ( q.w / n ) + cross( u, t );
	}

	static Vector3 cross( Vector3 a, Vector3 b ) {
		return new Vector3( a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x );
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	public static void print( object message ) {
		// This stub writes to the console, whereas Unity routes print through Debug.Log.
		System.Console.WriteLine( message );
	}

	internal void Call( string methodName, object value ) {
		MethodInfo method = GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
		method?.Invoke( this, method.GetParameters().Length == 0 ? null : new[] { value } );
	}
}

public class Collider : Component {
	public bool enabled = true;
	public bool isTrigger;
}

public class MeshCollider : Collider {
	public bool convex;
}

public class CharacterController : Collider {
}

public class Rigidbody : Component {
	public bool useGravity = true;
}

public class Renderer : Component {
	/// <summary>
	/// Here the material is a plain field, whereas Unity's material getter gives the renderer its
	/// own instance copy.
	/// </summary>
	public Material material;
}

public class LineRenderer : Renderer {
	Vector3[] positions = new Vector3[ 2 ];

	public void SetPosition( int index, Vector3 position ) {
		positions[ index ] = position;
	}

	public Vector3 GetPosition( int index ) {
		return positions[ index ];
	}
}

public class Material : Object {
}

public class MeshFilter : Component {
	public Mesh mesh;
}

public class Mesh : Object {
	public Vector3[] vertices;
	public Color[] colors;
}
