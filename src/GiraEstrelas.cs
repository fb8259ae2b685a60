/*
 * Pops the object in from zero scale after a fifth of tempo while spinning it to -1500 degrees on
 * z over tempo seconds.
 */
using UnityEngine;

public class GiraEstrelas : MonoBehaviour {
	public float tempo = 2f;

	public void Gira () {
		transform.localScale = Vector3.zero;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", tempo/5, "delay", tempo/5, "easeType", "easeOutBack"));
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0,0,-1500), "time", tempo));
	}
}
