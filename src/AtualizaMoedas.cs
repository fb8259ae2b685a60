using UnityEngine;

/// <summary>
/// The coin display: its label shows OpcoesDeJogo.Instance.moedas. Each refresh plays the coin
/// sound unless comSom was turned off for a silent refresh.
/// </summary>
public class AtualizaMoedas : MonoBehaviour {
	private static AtualizaMoedas instancia;

	/// <summary>The display of this scene; found when asked before it woke.</summary>
	public static AtualizaMoedas Instance {
		get {
			if (instancia == null) {
				instancia = FindObjectOfType<AtualizaMoedas>();
			}
			return instancia;
		}
	}

	public AudioSource somMoeda; //Som das moedas
	public bool comSom = true; //Toca o som ao atualizar

	void Awake () {
		instancia = this;
	}

	public void Atualiza () {
		GetComponent<UILabel>().text = OpcoesDeJogo.Instance.moedas.ToString();
		if (comSom) {
			somMoeda.Play();
		}
	}
}
