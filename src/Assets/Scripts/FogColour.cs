/*
 * Each frame, sets the scene's fog colour to one of five colours chosen in the inspector, picked
 * at random, so the fog flickers between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class FogColour : MonoBehaviour {
	
	public Color Blue;
	public Color Red;
	public Color Green;
	public Color Yellow;
	public Color Orange;
	
	private List<Color> AllColor = new List<Color>();
	
	// Use this for initialization
	void Start () {
		AllColor.Add(Blue);
		AllColor.Add(Red);
		AllColor.Add(Green);
		AllColor.Add(Yellow);
		AllColor.Add(Orange);
	}
	
	// Update is called once per frame
	void Update () {
		RandomColor();
	}
	
	void RandomColor() {
		// The int overload of Random.Range excludes its upper bound, so the index runs from 0 to 4
		// once Start has filled the list.
		RenderSettings.fogColor = AllColor[Random.Range(0, AllColor.Count)];
	}
	
	void MoveCam() {	
		Vector3 pos = gameObject.transform.position;
		pos.z += 0.1f * Time.deltaTime;
		gameObject.transform.position = pos;
		print ("HA");
	}
}
