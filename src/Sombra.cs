/*
 * Keeps a shadow under the followed object, copying its x and z each frame while holding its
 * height just above the ground.
 */
using UnityEngine;

public class Sombra : MonoBehaviour {
	
	
	public Transform objectToFollow;
	public Vector3 offset;
	public Color colorMat;
	
	void Awake () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(objectToFollow.position.x,0.01580084f,objectToFollow.position.z);
			
	}
}
