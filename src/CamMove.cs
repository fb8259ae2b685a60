using UnityEngine;

/// <summary>
/// The match camera against the computer. Jogo shoots along this camera's forward, so it stays
/// behind the ball and aims: while ligado is 1 it follows the ball, and on the player's turn a
/// horizontal drag turns it around the ball unless travaMovimento locks it. vira = 1 swings it
/// behind the ball facing the goal that jogador attacks (player 1 Gol2 at +z, the computer Gol1
/// at -z), and on the player's turn turns the kick button back on. With ligado 0 it stops and
/// looks at cubo (the goal or the out); gol = 1 holds it still for the goal replay.
/// </summary>
public class CamMove : MonoBehaviour {
	public Transform bola;
	public int jogador = 1; //Quem chuta agora
	public int vira; //1: gira para trás da bola, de frente para o gol de quem chuta
	public GameObject cubo; //Para onde olha depois de gol ou fora
	public int ligado = 1; //1: segue a bola; 0: parada olhando o cubo
	public int gol; //1: parada no replay do gol
	public int travaMovimento; //1: o arrasto não mexe a câmera
	public float distancia = 6f; //Atrás da bola
	public float altura = 2.5f; //Acima do campo
	public float inclinacao = 15f; //Graus olhando para baixo
	public float sensibilidade = 1f; //Graus por unidade de arrasto
	public float rapidezVira = 180f; //Graus por segundo ao virar

	private Jogo jogo;
	private float angulo; //Direção da câmera agora
	private float anguloAlvo; //Direção para onde está virando

	void Start () {
		jogo = bola.GetComponent<Jogo>();
		angulo = AnguloDoGol();
		anguloAlvo = angulo;
		Posiciona();
	}

	void LateUpdate () {
		if (gol == 1) {
			return;
		}
		if (ligado == 0) {
			if (cubo != null) {
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(cubo.transform.position - transform.position), Time.deltaTime * 3);
			}
			return;
		}
		if (vira == 1) {
			anguloAlvo = AnguloDoGol();
			vira = 0;
			// The turn is back with the player: the kick button, off since the last kick, takes taps again.
			if (jogador == 1) {
				jogo.NGUIchute.collider.enabled = true;
			}
		}
		// Only the player aims: the computer shoots wherever the swing left the camera.
		if (travaMovimento == 0 && jogador == 1) {
			float arrasto = Input.GetAxis("Mouse X") * sensibilidade;
			angulo += arrasto;
			anguloAlvo += arrasto;
		}
		angulo = Gira(angulo, anguloAlvo, rapidezVira * Time.deltaTime);
		Posiciona();
	}

	float AnguloDoGol () {
		return AnguloDoGol(bola, jogador == 1 ? jogo.Gol2 : jogo.Gol1);
	}

	// Direction from the ball to the centre of the goal attacked; CamMoveVS aims the same way.
	public static float AnguloDoGol (Transform bola, Collider gol) {
		Vector3 alvo = gol.transform.position - bola.position;
		return Mathf.Atan2(alvo.x, alvo.z) * Mathf.Rad2Deg;
	}

	void Posiciona () {
		Posiciona(transform, bola, angulo, altura, distancia, inclinacao);
	}

	// Puts the camera behind the ball, facing angulo; CamMoveVS places its camera the same way.
	public static void Posiciona (Transform camera, Transform bola, float angulo, float altura, float distancia, float inclinacao) {
		Vector3 centro = new Vector3(bola.position.x, 0, bola.position.z);
		camera.position = centro + Quaternion.Euler(0, angulo, 0) * new Vector3(0, altura, -distancia);
		camera.rotation = Quaternion.Euler(inclinacao, angulo, 0);
	}

	// Turns by at most passo degrees the shorter way round.
	public static float Gira (float atual, float alvo, float passo) {
		float falta = Mathf.Repeat(alvo - atual + 180f, 360f) - 180f;
		if (Mathf.Abs(falta) <= passo) {
			return alvo;
		}
		return atual + Mathf.Sign(falta) * passo;
	}
}
