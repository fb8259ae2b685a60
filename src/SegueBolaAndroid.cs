/*
 * In single player it destroys itself; in multiplayer it loads the texture "bola" plus the saved
 * ball index (3 gives "bola3"), hides the real ball and copies its position and rotation each
 * physics step.
 */
using UnityEngine;

public class SegueBolaAndroid : MonoBehaviour {

	public Transform bola;
	// Use this for initialization
	void Awake (){
		if(OpcoesDeJogo.Instance.MULTIPLAYER == false)
		{
			Destroy(gameObject);	
		}
		else
		{
			renderer.material.SetTexture("_MainTex", Resources.Load("bola" + ES2.Load<int>("minisoccer.txt?tag=bolaEmUso"), typeof(Texture)) as Texture);	
			bola.renderer.enabled = false;
		}
			
	}

	void FixedUpdate () {
	
		transform.position = bola.transform.position;
		transform.rotation = bola.transform.rotation;
	}
}
