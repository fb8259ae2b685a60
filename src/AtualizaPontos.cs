using UnityEngine;

/// <summary>
/// The points display: its label shows the points and textoDivisao the division worked out from
/// them. The best division reached (the lowest number) is kept in P31Prefs "MaiorDivisao".
/// </summary>
public class AtualizaPontos : MonoBehaviour {
	private static AtualizaPontos instancia;

	/// <summary>The display of this scene; found when asked before it woke.</summary>
	public static AtualizaPontos Instance {
		get {
			if (instancia == null) {
				instancia = FindObjectOfType<AtualizaPontos>();
			}
			return instancia;
		}
	}

	public UILabel textoDivisao; //Número da divisão

	void Awake () {
		instancia = this;
	}

	public void Atualiza () {
		int divisao = OpcoesDeJogo.Instance.divisao;
		GetComponent<UILabel>().text = OpcoesDeJogo.Instance.pontos.ToString();
		textoDivisao.text = divisao.ToString();
		// Division 1 is the top, so a lower number is a better one.
		if (!P31Prefs.hasKey("MaiorDivisao") || divisao < P31Prefs.getInt("MaiorDivisao")) {
			P31Prefs.setInt("MaiorDivisao", divisao);
		}
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
	}

	public void Retira () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easeType", "easeInBack"));
	}
}
