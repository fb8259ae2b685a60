using UnityEngine;
using Prime31;

/// <summary>
/// The match camera of an online match. On this phone's turn it moves like CamMove (behind the
/// ball, drag to aim, vira to swing to the goal of the kicker) and sends the "Jogo" message that
/// JogoVS reads on the other phone: camera rotation and position, the clock, the kick-timer fill,
/// ball position and rotation. On the other's turn those messages move it, so it stays still.
/// </summary>
public class CamMoveVS : MonoBehaviour {
	public Transform bola;
	public int jogador = 1; //Quem chuta agora
	public int vira; //1: gira para trás da bola, de frente para o gol de quem chuta
	public int ligado; //1: segue a bola (JogoVS liga quando os dois estão prontos)
	public int gol; //1: parada no replay do gol
	public int travaMovimento; //1: o arrasto não mexe a câmera
	public float distancia = 6f;
	public float altura = 2.5f;
	public float inclinacao = 15f;
	public float sensibilidade = 1f;
	public float rapidezVira = 180f;

	private JogoVS jogoVS;
	private float angulo;
	private float anguloAlvo;

	void Start () {
		jogoVS = bola.GetComponent<JogoVS>();
		angulo = AnguloDoGol();
		anguloAlvo = angulo;
		Posiciona();
	}

	void LateUpdate () {
		if (jogoVS.jogador != jogoVS.meuJogador) {
			return;
		}
		if (gol == 0 && ligado == 1) {
			if (vira == 1) {
				anguloAlvo = AnguloDoGol();
				vira = 0;
			}
			if (travaMovimento == 0) {
				float arrasto = Input.GetAxis("Mouse X") * sensibilidade;
				angulo += arrasto;
				anguloAlvo += arrasto;
			}
			angulo = CamMove.Gira(angulo, anguloAlvo, rapidezVira * Time.deltaTime);
			Posiciona();
		}
		// Read by JogoVS's "Jogo" case in this order.
		UnitySerializer serializer = new UnitySerializer();
		serializer.Serialize("Jogo");
		serializer.Serialize(transform.rotation);
		serializer.Serialize(transform.position);
		serializer.Serialize(jogoVS.t);
		serializer.Serialize(jogoVS.varTempoChute);
		serializer.Serialize(bola.position);
		serializer.Serialize(bola.rotation);
		GPGMultiplayer.sendUnreliableRealtimeMessageToAll(serializer.ByteArray);
	}

	/// <summary>
	/// The turn changes by message: "OK" (the other ended its turn) gives it to this phone, a
	/// player number (after an own goal) to that player. Either way the camera swings.
	/// </summary>
	public void Vira (string quem) {
		int qual = quem == "OK" ? jogoVS.meuJogador : int.Parse(quem);
		jogoVS.jogador = qual;
		jogoVS.golContra = 0; //O último lance já foi resolvido por quem chutou
		jogador = qual;
		vira = 1;
		if (qual == jogoVS.meuJogador) {
			// It swings from the view the other phone left, and the ball falls again here
			// (JogoVS took its gravity away to place it from the messages).
			angulo = transform.eulerAngles.y;
			anguloAlvo = angulo;
			bola.GetComponent<Rigidbody>().useGravity = true;
			jogoVS.NGUIchute.collider.enabled = true;
			jogoVS.MostraGUI();
		}
	}

	float AnguloDoGol () {
		return CamMove.AnguloDoGol(bola, jogador == 1 ? jogoVS.Gol2 : jogoVS.Gol1);
	}

	void Posiciona () {
		CamMove.Posiciona(transform, bola, angulo, altura, distancia, inclinacao);
	}
}
