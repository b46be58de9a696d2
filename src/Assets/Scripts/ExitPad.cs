using UnityEngine;

public class ExitPad : MonoBehaviour {

	[SerializeField] private string sceneToLoad = string.Empty;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collider entering the trigger loads sceneToLoad; there is no name or tag check.
	/// </summary>
	void OnTriggerEnter( Collider other ) {
		Application.LoadLevel( sceneToLoad );
	}
}
