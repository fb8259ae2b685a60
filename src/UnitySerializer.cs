using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Packs the values of a realtime message into bytes and reads them back in the same order.
/// Each value goes with a one-byte mark of its type, so reading a message as another kind
/// fails at its first value instead of giving made-up numbers.
/// </summary>
public class UnitySerializer {
	const byte TEXTO = 1, INTEIRO = 2, REAL = 3, VETOR = 4, ROTACAO = 5;

	private MemoryStream memoria;
	private BinaryWriter escreve;
	private BinaryReader le;

	/// <summary>An empty message to write into.</summary>
	public UnitySerializer() {
		memoria = new MemoryStream();
		escreve = new BinaryWriter(memoria, Encoding.UTF8);
	}

	/// <summary>A received message to read from the start.</summary>
	public UnitySerializer(byte[] dados) {
		memoria = new MemoryStream(dados);
		le = new BinaryReader(memoria, Encoding.UTF8);
	}

	/// <summary>The bytes written so far.</summary>
	public byte[] ByteArray {
		get {
			escreve.Flush();
			return memoria.ToArray();
		}
	}

	public void Serialize(string valor) {
		escreve.Write(TEXTO);
		escreve.Write(valor ?? "");
	}

	public void Serialize(int valor) {
		escreve.Write(INTEIRO);
		escreve.Write(valor);
	}

	public void Serialize(float valor) {
		escreve.Write(REAL);
		escreve.Write(valor);
	}

	public void Serialize(Vector3 valor) {
		escreve.Write(VETOR);
		escreve.Write(valor.x);
		escreve.Write(valor.y);
		escreve.Write(valor.z);
	}

	public void Serialize(Quaternion valor) {
		escreve.Write(ROTACAO);
		escreve.Write(valor.x);
		escreve.Write(valor.y);
		escreve.Write(valor.z);
		escreve.Write(valor.w);
	}

	public string DeserializeString() {
		Confere(TEXTO);
		return le.ReadString();
	}

	public int DeserializeInt() {
		Confere(INTEIRO);
		return le.ReadInt32();
	}

	public float DeserializeFloat() {
		Confere(REAL);
		return le.ReadSingle();
	}

	public Vector3 DeserializeVector3() {
		Confere(VETOR);
		return new Vector3(le.ReadSingle(), le.ReadSingle(), le.ReadSingle());
	}

	public Quaternion DeserializeQuaternion() {
		Confere(ROTACAO);
		return new Quaternion(le.ReadSingle(), le.ReadSingle(), le.ReadSingle(), le.ReadSingle());
	}

	// The next value must be of the kind asked for; past the end ReadByte throws too.
	private void Confere(byte tipo) {
		byte lido = le.ReadByte();
		if (lido != tipo) {
			throw new InvalidDataException("UnitySerializer: the next value is of type " + lido + ", not " + tipo);
		}
	}
}
