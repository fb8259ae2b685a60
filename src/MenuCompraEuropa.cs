/*
 * Shows the Europa team purchase menu and records "EUROPA" as the chosen cup in the shared
 * OpcoesDeJogo instance, which later code can read. PoeMenu resets six objects to zero scale,
 * starts staggered grow tweens, and then runs VerificaTimes to mark saved teams as bought.
 * TiraMenu starts the matching shrink tweens.
 */
using UnityEngine;

public class MenuCompraEuropa : MonoBehaviour {
	public GameObject MenuCompraEUROLinha1;
	public GameObject MenuCompraEUROLinha2;
	public GameObject MenuCompraEUROBack;
	public GameObject MenuCompraEUROBarra1;
	public GameObject MenuCompraEUROBarra2;
	public GameObject MenuTacasEURO;

	public void PoeMenu(){
		OpcoesDeJogo.Instance.qualCopa = "EUROPA";

		// The bars keep y and z at 1 so they open as a horizontal stretch. The rest start at zero
		// so the tween grows them from nothing on every opening.
		MenuCompraEUROBarra1.transform.localScale = new Vector3(0f,1f,1f);
		MenuCompraEUROBarra2.transform.localScale = new Vector3(0f,1f,1f);
		MenuCompraEUROLinha1.transform.localScale = Vector3.zero;
		MenuCompraEUROLinha2.transform.localScale = Vector3.zero;
		MenuCompraEUROBack.transform.localScale = Vector3.zero;
		MenuTacasEURO.transform.localScale = Vector3.zero;
		
		
		iTween.ScaleTo(MenuCompraEUROBarra1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.4f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraEUROBarra2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraEUROLinha1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraEUROLinha2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCompraEUROBack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuTacasEURO, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));
		
		VerificaTimes();
	}
	
	public void TiraMenu(){
		iTween.ScaleTo(MenuCompraEUROBarra1, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraEUROBarra2, iTween.Hash("scale", new Vector3(0f,1f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraEUROLinha1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraEUROLinha2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCompraEUROBack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuTacasEURO, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
	}
	
	
	private void VerificaTimes(){
		
		// Nothing is marked unless more than 9 teams are saved. With 10, for example, the names
		// under tags time1 to time10 are each looked up in the scene.
		int contagemTotalTimes = ES2.Load<int>("minisoccer.txt?tag=contagemTimes");
		
		if(contagemTotalTimes > 9){
			
			for(int y=1; y <= contagemTotalTimes; y++){
				string coloqueNome = ES2.Load<string>("minisoccer.txt?tag=time" + y.ToString());
				
				if(GameObject.Find(coloqueNome)){
					// Only an object named exactly like the saved string is changed. A missing
					// object is skipped silently.
					if(coloqueNome == GameObject.Find(coloqueNome).name){
						
						GameObject colocaNoJogo = GameObject.Find(coloqueNome);
						// A bought team's collider is disabled so it stops receiving raycast
						// clicks. Its TimeValor child shrinks to zero and its Comprado sprite
						// turns on; only direct children are checked.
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
