/*
 * Guards the play and save buttons on a screen that may show a Heyzap interstitial. Start locks
 * both button colliders and counts visits in the "Ads" preference. It unlocks the buttons at once
 * for buyers (the "compra" key) or on the first two visits. The Mostra coroutine then waits one
 * second, shows an interstitial when allowed and available, and unlocks the buttons. Its listener
 * mutes audio while the ad plays and restores it only if "Som" is 1.
 */
using UnityEngine;
using System.Collections;

public class mostraAds : MonoBehaviour {

    public GameObject botaoPlay, botaoSave;

    void Start()
    {
        #region bloqueia botões

        botaoPlay.collider.enabled = false;
        botaoSave.collider.enabled = false;
       
        #endregion

        #region conta quantas vezes entrou na tela
        if (!P31Prefs.hasKey("Ads"))
        {
            P31Prefs.setInt("Ads", 0);
        }

        // A missing key is seeded with 0 first, so the first visit stores 1, the second 2 and the
        // third 3.
        P31Prefs.setInt("Ads", P31Prefs.getInt("Ads") + 1);
        #endregion

        #region se o usuario não comprou, carrega um anuncio

        if(!P31Prefs.hasKey("compra"))
        {
            Heyzap.HZIncentivizedAd.Fetch();

            
        }
        else
        {
            botaoPlay.collider.enabled = true;
            botaoSave.collider.enabled = true;
        }
        #endregion

        // For example, on visits 1 and 2 the buttons open right away, while from visit 3 on a
        // non-buyer's buttons stay locked until Mostra finishes its wait.
        if (P31Prefs.getInt("Ads") <= 2)
        {
            botaoPlay.collider.enabled = true;
            botaoSave.collider.enabled = true;
        }

        StartCoroutine("Mostra");
    }

    IEnumerator Mostra()
    {

        Heyzap.HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag)
        {
            if (adState.Equals("show"))
            {
                #region controla volume ligado e desligado
                // desativa o som quando o anuncio entrar
                AudioListener.volume = 0;


            }
            if (adState.Equals("hide") && PlayerPrefs.GetInt("Som") == 1)
            {
                // reativa o som se estava ligado antes do anuncio
                AudioListener.volume = 1;

            }
            #endregion

            if (adState.Equals("audio_starting"))
            {
                // a música está sendo silenciada pelo anuncio
                AudioListener.volume = 0;
            }
            if (adState.Equals("audio_finished") && PlayerPrefs.GetInt("Som") == 1)
            {
                // a música voltou novamente
                AudioListener.volume = 1;
            }

            if (adState.Equals("fetched_failed"))
            {
                if (PlayerPrefs.GetInt("Som") == 1)
                {
                    // a música voltou novamente
                    AudioListener.volume = 1;
                }

                botaoPlay.collider.enabled = true;
                botaoSave.collider.enabled = true;
               
            }

        };

        yield return new WaitForSeconds(1);

        if (!P31Prefs.hasKey("compra"))
        {
            if (P31Prefs.getInt("Ads") > 2 && OpcoesDeJogo.Instance.MostraAds)
            {
                if (Heyzap.HZInterstitialAd.isAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                    Heyzap.HZInterstitialAd.SetDisplayListener(listener);
                }
                
            }
        }


        // These lines run after the wait whether or not an ad was shown, so in every branch the
        // buttons end up unlocked after about a second.
        botaoPlay.collider.enabled = true;
        botaoSave.collider.enabled = true;
        
    }

}
