/*
 * Turns itself off at start, so none of its per-frame callbacks run.
 */
using UnityEngine;

public class Torcida : MonoBehaviour {
	
	
	void Start () {
		enabled = false;
		enabled = false;
	}
	
	private void MudaOffSet (float newValue) {
	}
}
