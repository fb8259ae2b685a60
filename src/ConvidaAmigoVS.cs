/*
 * Starts a friend challenge. Without a Play Games sign-in it shows the connect prompt; otherwise
 * it opens the player picker, sets the challenge flag and hides the team selector, also turning
 * off its button's collider.
 */
using UnityEngine;

public class ConvidaAmigoVS : MonoBehaviour {
	

	public GameObject teamSelect;
	public GameObject botaoTeamSelect;
	
	public void Convida(){
		
		if(!Prime31.PlayGameServices.isSignedIn())
		{
			AnimaPrompts.Instance.qualPrompt  = "ConectarGC";
			AnimaPrompts.Instance.PoePrompt();
		}else{
			Prime31.GPGMultiplayer.showPlayerSelector(1,1,1);
			OpcoesDeJogo.Instance.CHALLENGE = true;
			teamSelect.transform.localScale = Vector3.zero;
			botaoTeamSelect.collider.enabled = false;
			
		}
					
	}
}
