using UnityEngine;

/// <summary>
/// Colours the division badge's sprite: one colour for each division, from 10 (the first) up to
/// 1 (the top).
/// </summary>
public class CoresDivisions : MonoBehaviour {
	// Index 0 is division 1.
	private static readonly Color[] cores = {
		new Color(1f, 0.84f, 0f),      // 1 ouro
		new Color(0.75f, 0.75f, 0.8f), // 2 prata
		new Color(0.8f, 0.5f, 0.2f),   // 3 bronze
		new Color(0.6f, 0.1f, 0.6f),   // 4 roxo
		new Color(0.9f, 0.1f, 0.1f),   // 5 vermelho
		new Color(1f, 0.5f, 0f),       // 6 laranja
		new Color(0.1f, 0.3f, 0.9f),   // 7 azul
		new Color(0f, 0.7f, 0.7f),     // 8 ciano
		new Color(0.1f, 0.7f, 0.2f),   // 9 verde
		new Color(0.5f, 0.5f, 0.5f),   // 10 cinza
	};

	/// <summary>The player's division.</summary>
	public void MudaCor () {
		MudaCorOP(OpcoesDeJogo.Instance.divisao);
	}

	/// <summary>The division given (an opponent's); kept within 1 to 10.</summary>
	public void MudaCorOP (int divisao) {
		GetComponent<UISprite>().color = cores[Mathf.Clamp(divisao, 1, 10) - 1];
	}
}
