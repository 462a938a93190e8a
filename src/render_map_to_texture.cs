/*
 * An empty component: Start and Update have no body.
 */
using UnityEngine;

public class render_map_to_texture : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
