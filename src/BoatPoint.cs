/*
 * Marks a route point in the editor with a translucent magenta sphere of radius 5.
 */
using UnityEngine;

public class BoatPoint : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	void OnDrawGizmos() {
		Gizmos.color = new Color(1.0f, 0.0f, 1.0f, 0.25f);

		Gizmos.DrawSphere(this.transform.position,5f);
	}

}
