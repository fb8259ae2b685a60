using UnityEngine;

/// <summary>
/// A skill's buy button: valorInicial is the price of its next level, set by MenuSkills. A tap
/// buys that level of skill qualSkill when the coins reach the price.
/// </summary>
public class CompraSkill : MonoBehaviour {
	public int valorInicial; //Preço do próximo nível
	public int qualSkill; //1 a 4: a skill que este botão compra

	void OnClick () {
		int moedas = ES2.Load<int>("minisoccer.txt?tag=moedas");
		if (valorInicial > moedas) {
			return;
		}
		int nivel = ES2.Load<int>("minisoccer.txt?tag=skill" + qualSkill) + 1;
		ES2.Save<int>(moedas - valorInicial, "minisoccer.txt?encrypt=true&tag=moedas");
		ES2.Save<int>(nivel, "minisoccer.txt?encrypt=true&tag=skill" + qualSkill);

		OpcoesDeJogo.Instance.moedas = moedas - valorInicial;
		switch (qualSkill) {
			case 1: OpcoesDeJogo.Instance.skill1 = nivel; break;
			case 2: OpcoesDeJogo.Instance.skill2 = nivel; break;
			case 3: OpcoesDeJogo.Instance.skill3 = nivel; break;
			case 4: OpcoesDeJogo.Instance.skill4 = nivel; break;
		}
		AtualizaMoedas.Instance.Atualiza();

		// The panel opens again with the new level's pips and the next price.
		FindObjectOfType<MenuSkills>().PoeMenu();
	}
}
