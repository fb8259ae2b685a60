/*
 * Opens the Brasil cup team-choice screen, or leaves for the Copa scene when P31Prefs shows a
 * Brasil cup already in progress. PoeMenu records the cup in OpcoesDeJogo, updates the tournament
 * team objects named after saved teams, and animates the lines and title in. It then shows the
 * back button, or, while the tutorial flag is 0, starts the Tutorial coroutine, which opens a
 * tutorial prompt through AnimaPrompts.
 */
using UnityEngine;
using System.Collections;

public class MenuCopaBrasil : MonoBehaviour {
	public GameObject MenuCopaBRALinha1;
	public GameObject MenuCopaBRALinha2;
	public GameObject MenuCopaBRABack;
	public GameObject MenuCopaBRATitulo;


	public void PoeMenu(){
		// No return follows the scene load, so the rest of this method still runs in the current
		// frame. The ControlaMenus and AnimaPrompts instances are destroyed before the load.
		if(P31Prefs.getString("CopaAtual") == "BRASIL"){
			Destroy(ControlaMenus.Instance);
			Destroy(AnimaPrompts.Instance);
			Application.LoadLevel("Copa");
		}

		MenuCopaBRALinha1.transform.localScale = Vector3.zero;
		MenuCopaBRALinha2.transform.localScale = Vector3.zero;
		MenuCopaBRABack.transform.localScale = Vector3.zero;
		MenuCopaBRATitulo.transform.localScale = Vector3.zero;
		
		OpcoesDeJogo.Instance.qualCopa = "BRASIL";

		VerificaTimesTournament();
		
		iTween.ScaleTo(MenuCopaBRALinha1, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaBRALinha2, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaBRATitulo, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.3f, "easeType", "easeOutBack"));



		// The back button grows in only when the tutorial flag is nonzero. With 0 it stays at the
		// zero scale set above while the tutorial runs. StartCoroutine takes the method name as a
		// string, so renaming Tutorial breaks this call without a compile error.
		if(P31Prefs.getInt("tutorial") == 0){

			StartCoroutine("Tutorial");

		} else {
			iTween.ScaleTo(MenuCopaBRABack, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.9f, "easeType", "easeOutBack"));

		}

		
	}
	
	public void TiraMenu(){
		iTween.ScaleTo(MenuCopaBRALinha1, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaBRALinha2, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaBRABack, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaBRATitulo, iTween.Hash("scale", new Vector3(0f,0f,1f), "time", 0.6f, "easeType", "easeInBack"));

	}
	
	
	private void VerificaTimesTournament(){
		
		int contagemTotalTimes = ES2.Load<int>("minisoccer.txt?tag=contagemTimes");
		
		if(contagemTotalTimes > 9){
			
			for(int y=1; y <= contagemTotalTimes; y++){
				string coloqueNome = ES2.Load<string>("minisoccer.txt?tag=time" + y.ToString());
				// Tournament objects are named after the saved team with the suffix TOUR, so a
				// saved name N is looked up as NTOUR. All teams are skipped when the saved count
				// is 9 or less.
				coloqueNome = coloqueNome + "TOUR";
				
				
				if(GameObject.Find(coloqueNome)){
					if(coloqueNome == GameObject.Find(coloqueNome).name){
						
						GameObject colocaNoJogo = GameObject.Find(coloqueNome);
						colocaNoJogo.GetComponent<EscolheTime>().usar = 1;
						foreach(Transform child in colocaNoJogo.transform){
							if(child.name == "Cadeado"){
								child.GetComponent<UISprite>().enabled = false;
							}

							
						}
					}
				}
				
				
				
				
				
				
			}
		}
		
		
		
	}


	private IEnumerator Tutorial(){
		GameObject.Find("FraseTutorial").GetComponent<UILabel>().text = Localization.Get("Tutorial2");
		GameObject.Find("MaoTutorial0").transform.localScale = Vector3.zero;
		
		// The 0.6 s wait equals the longest grow tween started in PoeMenu, so the prompt opens
		// after the lines finish growing.
		yield return new WaitForSeconds(0.6f);
		AnimaPrompts.Instance.tutorial = true;
		AnimaPrompts.Instance.qualPrompt = "Tutorial";
		AnimaPrompts.Instance.PoePrompt();
	}


}
