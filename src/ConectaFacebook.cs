/*
 * Drives a Facebook login button that behaves differently depending on qualSecao ("Menu",
 * "Config", "FreeGold" or other). Start subscribes a handler to the session-opened event. That
 * handler grants an achievement and a 70-coin bonus once per device, stores the Facebook id, then
 * hides the reward icons and disables or hides the button. Start also applies the same hiding at
 * once when the bonus was already earned or a session already exists. The handler is kept in
 * sessaoAberta so that OnDestroy can unsubscribe that exact delegate.
 */
using UnityEngine;
using Prime31;

public class ConectaFacebook : MonoBehaviour {

	public GameObject moedaFace, premioFace;
	public MenuInicial atualiza;
	public string qualSecao;
	private System.Action sessaoAberta; //Sai do evento junto com o botão
	void Start () 
    {

		// registra um evento quando o usuario esta logado
		FacebookManager.sessionOpenedEvent += sessaoAberta = () =>
        {

			// na primeira conexão libera o achievement (se estiver logado no Play Games)
			if(!P31Prefs.hasKey("pinn01"))
			{
				
				// The pinn01 flag is set even when the player is not signed in to Play Games, so
				// the achievement is tried only on the first session.
				if(PlayGameServices.isSignedIn())
					PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER", true);
				
				P31Prefs.setInt("pinn01", 1);
				P31Prefs.setInt("qtdAchievements", (P31Prefs.getInt("qtdAchievements")+ 1));

				if(atualiza)
					atualiza.AtualizaAchievements();
			}

			//vê meu id
			if(!PlayerPrefs.HasKey("IdFace"))
				Facebook.instance.getMe( (string error, FacebookMeResult result) =>
                {
					MonoBehaviour.print("MEU ID: " + result.id.ToString());
					PlayerPrefs.SetString("IdFace", result.id.ToString());
				} );


			// bonus pelo facebook
            if (!P31Prefs.hasKey("ganhouFace"))
            {
                // For example, 130 saved coins become 200 on disk, in OpcoesDeJogo and on the coin
                // display, and the ganhouFace flag stops a second grant.
                int pegaMoedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
                ES2.Save<int>((pegaMoedas + 70), "minisoccer.txt?encrypt=true&tag=moedas");
                OpcoesDeJogo.Instance.moedas = (pegaMoedas + 70);

                AtualizaMoedas.Instance.Atualiza();

                P31Prefs.setInt("ganhouFace", 1);
            }

			if(moedaFace)
			{
				moedaFace.transform.localScale = Vector3.zero;
				premioFace.transform.localScale = Vector3.zero;
			}
				

			// Inside the event every section except Menu disables the button, while the Menu
			// button is hidden instead once the session is valid.
			if(qualSecao != "Menu")
				this.GetComponent<UIButton>().isEnabled = false;


			if(qualSecao == "Menu" && Prime31.FacebookCombo.isSessionValid())
				transform.localScale = Vector3.zero;


			if(qualSecao == "Config" && Prime31.FacebookCombo.isSessionValid())
			{
				this.GetComponent<UIButton>().isEnabled = false;
				this.collider.enabled = false;
			}


			if(qualSecao == "FreeGold" && Prime31.FacebookCombo.isSessionValid())
			{
				this.GetComponent<UIButton>().isEnabled = false;
				this.collider.enabled = false;
			}

		};


		if(P31Prefs.hasKey("ganhouFace"))
		{
			if(moedaFace)
			{
				moedaFace.transform.localScale = Vector3.zero;
				premioFace.transform.localScale = Vector3.zero;
			}

			// Unlike the event handler, an earned bonus alone leaves Config buttons enabled here;
			// they are disabled below only when a session is valid.
			if(qualSecao != "Menu" && qualSecao != "Config")
				this.GetComponent<UIButton>().isEnabled = false;
				
		}


		if(qualSecao == "Menu" && Prime31.FacebookCombo.isSessionValid())
			transform.localScale = Vector3.zero;

		if(qualSecao == "Config" && Prime31.FacebookCombo.isSessionValid())
		{
			this.GetComponent<UIButton>().isEnabled = false;
			this.collider.enabled = false;
		}


		if(qualSecao == "FreeGold" && Prime31.FacebookCombo.isSessionValid())
		{
			this.GetComponent<UIButton>().isEnabled = false;
			this.collider.enabled = false;
		}

    }


	// The event outlives the scene: a button that is gone stops answering it.
	void OnDestroy()
	{
		FacebookManager.sessionOpenedEvent -= sessaoAberta;
	}

	public void Conecta()
    {
		string[] permissions = new string[] { "publish_actions" };

		FacebookCombo.loginWithPublishPermissions( permissions );

    }
}
