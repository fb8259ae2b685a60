/*
 * Shows and hides the world cup menu the same way as the European one, keyed on "MUNDO". If the
 * saved "CopaAtual" is already "MUNDO", PoeMenu removes ControlaMenus.Instance and
 * AnimaPrompts.Instance and loads the "Copa" scene. Otherwise it zeroes the widgets, records the
 * cup in OpcoesDeJogo, unlocks the saved teams found in the scene, and grows the widgets back with
 * iTween. TiraMenu scales them down again.
 */
using UnityEngine;


public class MenuCopaMundo : MonoBehaviour
{
	public GameObject MenuCopaMNDLinha1;
	public GameObject MenuCopaMNDLinha2;
	public GameObject MenuCopaMNDBack;
	public GameObject MenuCopaMNDTitulo;

	public void PoeMenu()
	{
		if(P31Prefs.getString("CopaAtual") == "MUNDO")
		{
			Destroy(ControlaMenus.Instance);
			Destroy(AnimaPrompts.Instance);
			
			Application.LoadLevel("Copa");
		}

		// MenuCopaMNDTitulo is left at its current scale, so its grow tween starts from there.
		MenuCopaMNDLinha1.transform.localScale = Vector3.zero;
		MenuCopaMNDLinha2.transform.localScale = Vector3.zero;
		MenuCopaMNDBack.transform.localScale = Vector3.zero;
		
		OpcoesDeJogo.Instance.qualCopa = "MUNDO";

		VerificaTimesTournament();


		// The staggered 0.3, 0.6 and 0.9 s times make the rows and then the back button settle in
		// turn.
		iTween.ScaleTo(MenuCopaMNDLinha1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaMNDLinha2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaMNDBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaMNDTitulo, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "easeType", "easeOutBack"));
	}
		
	public void TiraMenu()
	{
		// The rows and the title use 0.6 s, while the second row and the back button close faster
		// at 0.3 s.
		iTween.ScaleTo(MenuCopaMNDLinha1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaMNDLinha2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaMNDBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaMNDTitulo, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
	}

	void VerificaTimesTournament()
	{
		int contagemTotalTimes = ES2.Load<int>("minisoccer.txt?tag=contagemTimes");

		// Nothing is unlocked while nine or fewer teams are saved; with 12 saved, teams time1 to
		// time12 are checked.
		if (contagemTotalTimes > 9)
		{
			for (int y = 1; y <= contagemTotalTimes; y++)
			{
				string nomeTime = ES2.Load<string>("minisoccer.txt?tag=time" + y.ToString());

				// Only active objects are found, and a slash in the name would be read as a path;
				// the name comparison keeps exact matches only.
				if (GameObject.Find(nomeTime + "TOUR") && nomeTime + "TOUR" == GameObject.Find(nomeTime + "TOUR").name)
				{
					GameObject fichaTime = GameObject.Find(nomeTime + "TOUR");
					fichaTime.GetComponent<EscolheTime>().usar = 1;

					//TIRO O "CADEADO" DO TIME
					foreach (Transform child in fichaTime.transform)
					{
						// This loop looks at direct children only, and hides the UISprite of each
						// child named "Cadeado".
						if(child.name == "Cadeado")
						{
							child.GetComponent<UISprite>().enabled = false;
						}
					}
				}
			}
		}
	}
}
