/*
 * Shows the Mundo team purchase menu, storing "MUNDO" in OpcoesDeJogo.Instance.qualCopa before
 * anything is animated. PoeMenu resets the bars, lines, back button and cups to zero, starts grow
 * tweens, and then calls VerificaTimes, which uses the saved team list to mark scene teams as
 * bought. TiraMenu tweens the same objects back to zero.
 */
using UnityEngine;

public class MenuCompraMundo : MonoBehaviour {
	public GameObject MenuCompraMNDLinha1;
	public GameObject MenuCompraMNDLinha2;
	public GameObject MenuCompraMNDBack;
	public GameObject MenuCompraMNDBarra1;
	public GameObject MenuCompraMNDBarra2;
	public GameObject MenuTacasMND;

	public void PoeMenu(){
		OpcoesDeJogo.Instance.qualCopa = "MUNDO";
		
		// The bars collapse on x only and grow back as a horizontal stretch. The other parts start
		// at zero so each opening replays the animation.
		MenuCompraMNDBarra1.transform.localScale = new Vector3(0f,1f,1f);
		MenuCompraMNDBarra2.transform.localScale = new Vector3(0f,1f,1f);
		MenuCompraMNDLinha1.transform.localScale = Vector3.zero;
		MenuCompraMNDLinha2.transform.localScale = Vector3.zero;
		MenuCompraMNDBack.transform.localScale = Vector3.zero;
		MenuTacasMND.transform.localScale = Vector3.zero;
		
		
		iTween.ScaleTo(MenuCompraMNDBarra1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.4f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraMNDBarra2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraMNDLinha1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraMNDLinha2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraMNDBack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuTacasMND, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		
		VerificaTimes();
	}



	
	public void TiraMenu(){
		iTween.ScaleTo(MenuCompraMNDBarra1, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraMNDBarra2, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraMNDLinha1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraMNDLinha2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraMNDBack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuTacasMND, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
	}
	
	
	private void VerificaTimes(){
		
		// The team list is checked only when the saved count is above 9. For a count of 12, the
		// tags time1 to time12 give the object names looked up in the scene.
		int contagemTotalTimes = ES2.Load<int>("minisoccer.txt?tag=contagemTimes");
		
		if(contagemTotalTimes > 9){
			
			for(int y=1; y <= contagemTotalTimes; y++){
				string coloqueNome = ES2.Load<string>("minisoccer.txt?tag=time" + y.ToString());
				
				if(GameObject.Find(coloqueNome)){
					// An object is changed only when its name equals the saved string exactly;
					// absent names are skipped.
					if(coloqueNome == GameObject.Find(coloqueNome).name){
						
						GameObject colocaNoJogo = GameObject.Find(coloqueNome);
						// Turning off the collider stops raycast clicks on a bought team. Among
						// its direct children, TimeValor is collapsed and the Comprado sprite is
						// enabled.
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
