/*
 * Forwards the search screen's cancel and retry buttons to the assigned ProcuraOD.
 */
using UnityEngine;

public class CancelaBuscaOD : MonoBehaviour {
	
	public ProcuraOD procura;
	
	public void CancelaBusca(){
		procura.Desabilita();	
	}
	
	public void Retry(){
		
		procura.Retry();		
			
	}
	
}
