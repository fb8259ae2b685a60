/*
 * Button relay that finds GameplayNGUI on the object named UI Root and forwards each click,
 * disabling its own collider first so one press cannot fire twice.
 */
using UnityEngine;
using System.Collections;

public class GameplayNGUIControle : MonoBehaviour {
	public GameplayNGUI controle;
	
	void Start() {
		controle = GameObject.Find("UI Root").GetComponent<GameplayNGUI>();
	}
	
	public void NextGanhou() {
		collider.enabled = false;
		controle.NextGanhou();
	}
	
	public void QuitPerdeu() {
		collider.enabled = false;
		controle.QuitPerdeu();
	}
	
	/// <summary>
	/// A purchase can fail for lack of coins, so these buttons re-enable after two seconds;
	/// scene-changing buttons stay disabled.
	/// </summary>
	public void UsaExtratime() {
		collider.enabled = false;
		StartCoroutine("LiberaBotao");
		controle.Extratime();
	}
	
	public void UsaContinue() {
		collider.enabled = false;
		StartCoroutine("LiberaBotao");
		controle.Continue();
	}
	
	public void NextCampeao() {
		collider.enabled = false;
		controle.NextCampeao();
	}
	
	IEnumerator LiberaBotao () {
		yield return new WaitForSeconds(2);
		collider.enabled = true;
	}
}
