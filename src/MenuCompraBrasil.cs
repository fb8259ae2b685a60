/*
 * Shows the Brasil team purchase menu. PoeMenu records "BRASIL" as the chosen cup in the shared
 * OpcoesDeJogo instance, sets the bars, lines, back button and cups to zero scale, and animates
 * them in. VerificaTimes then marks as bought every saved team whose object exists in the scene.
 * TiraMenu shrinks the same six objects back out.
 */
using UnityEngine;

public class MenuCompraBrasil : MonoBehaviour {
	public GameObject MenuCompraBRALinha1;
	public GameObject MenuCompraBRALinha2;
	public GameObject MenuCompraBRABack;
	public GameObject MenuCompraBRABarra1;
	public GameObject MenuCompraBRABarra2;
	public GameObject MenuTacasBRA;


	public void PoeMenu(){
		OpcoesDeJogo.Instance.qualCopa = "BRASIL";

		// Bars are reset only on x so they stretch in horizontally. The other parts start at zero
		// so each opening animates from nothing.
		MenuCompraBRABarra1.transform.localScale = new Vector3(0f,1f,1f);
		MenuCompraBRABarra2.transform.localScale = new Vector3(0f,1f,1f);
		MenuCompraBRALinha1.transform.localScale = Vector3.zero;
		MenuCompraBRALinha2.transform.localScale = Vector3.zero;
		MenuCompraBRABack.transform.localScale = Vector3.zero;
		MenuTacasBRA.transform.localScale = Vector3.zero;
		
		
		iTween.ScaleTo(MenuCompraBRABarra1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.4f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraBRABarra2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraBRALinha1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraBRALinha2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraBRABack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuTacasBRA, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		
		VerificaTimes();
	}
	
	public void TiraMenu(){
		iTween.ScaleTo(MenuCompraBRABarra1, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraBRABarra2, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraBRALinha1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraBRALinha2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraBRABack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuTacasBRA, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
	}
	
	
	private void VerificaTimes(){

		// contagemTimes is the saved number of teams, and time1 to timeN hold their object names.
		// A count of 9 or less skips the whole check; a count of 11 reads time1 through time11.
		int contagemTotalTimes = ES2.Load<int>("minisoccer.txt?tag=contagemTimes");
		
		if(contagemTotalTimes > 9){
			
			for(int y=1; y <= contagemTotalTimes; y++){
				string coloqueNome = ES2.Load<string>("minisoccer.txt?tag=time" + y.ToString());
				
				if(GameObject.Find(coloqueNome)){
					// Only an object whose name equals the stored string exactly is changed. A
					// name with no match in the scene is skipped.
					if(coloqueNome == GameObject.Find(coloqueNome).name){
						
						GameObject colocaNoJogo = GameObject.Find(coloqueNome);
						// With the collider off, the team no longer gets raycast-based clicks. The
						// loop then collapses its TimeValor child and shows its Comprado sprite.
						// foreach over a transform visits direct children only.
						colocaNoJogo.collider.enabled = false;
						foreach(Transform child in colocaNoJogo.transform){
							if(child.name == "TimeValor"){
								child.transform.localScale = Vector3.zero;
							}
							if(child.name == "Comprado"){
								child.GetComponent<UISprite>().enabled = true;
							}

						}
					}
				}




				
				
			}
		}



		
	}
	
}
