// Stand-in for Prime31's Play Games realtime multiplayer: GPGMultiplayer, GPGMultiplayerManager and the
// room types their events pass. The service's server is not rebuilt: a room joins this host with the one
// other host that asks for a room, over TCP on 127.0.0.1 at the port of the setting GPG_ROOM_PORT (default
// 47700): the first to ask listens and waits, the second connects. Every frame on the wire is a 4-byte
// little-endian length and that many bytes. Each side's first frame is its hello, "id\nname" in UTF-8
// (the settings GPG_PLAYER_ID and GPG_PLAYER_NAME); the other frames are the messages the game sends.
// Socket threads only queue the events; the frame loop raises them. Written from the game's calls; not
// the plug-in's code.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Prime31 {

	public class GPGRoom {}

	public enum GPGRoomUpdateStatus { Connected }

	public static class GPGMultiplayerManager {
		public static event Action<GPGRoom, GPGRoomUpdateStatus> onRoomConnectedEvent;
		/// <summary>A message from the other phone, with its sender's participant id.</summary>
		public static event Action<string, byte[]> onRealTimeMessageReceivedEvent;
		/// <summary>The other phone left the room or its host ended.</summary>
		public static event Action onDisconnectedFromRoomEvent;

		internal static void Forget() { onRoomConnectedEvent = null; onRealTimeMessageReceivedEvent = null; onDisconnectedFromRoomEvent = null; }

		internal static void RaiseRoomConnected() { if (onRoomConnectedEvent != null) onRoomConnectedEvent(new GPGRoom(), GPGRoomUpdateStatus.Connected); }
		internal static void RaiseMessage(string sender, byte[] data) { if (onRealTimeMessageReceivedEvent != null) onRealTimeMessageReceivedEvent(sender, data); }
		internal static void RaiseDisconnected() { if (onDisconnectedFromRoomEvent != null) onDisconnectedFromRoomEvent(); }
	}

	public static class GPGMultiplayer {
		static readonly ConcurrentQueue<Action> events = new ConcurrentQueue<Action>();
		static Room room;

		/// <summary>Asks for a room with one automatic opponent: joins the other host that asks.</summary>
		public static void createRoomProgrammatically(int minOpponents, int maxOpponents, long exclusiveBitmask, int variant) {
			Request("Play Games: room requested");
		}

		/// <summary>The invite picker: the friend invited is the other host that asks for a room.</summary>
		public static void showPlayerSelector(int minOpponents, int maxOpponents, int variant) {
			Request("Play Games: player selector, inviting the other host");
		}

		public static void sendReliableRealtimeMessageToAll(byte[] data) { if (room != null) room.Send(data); }

		/// <summary>Sent the same way: loopback loses nothing.</summary>
		public static void sendUnreliableRealtimeMessageToAll(byte[] data) { if (room != null) room.Send(data); }

		/// <summary>Leaves the room (or stops waiting for one); the other phone hears that it left.</summary>
		public static void leaveRoom() {
			Debug.Log("Play Games: left the room");
			if (room != null) room.Close();
			room = null;
		}

		/// <summary>Engine.Reset, a new run of the player: no room, no listeners, nothing left to raise.</summary>
		static void Forget() {
			if (room != null) room.Close();
			room = null;
			events.Clear();
			GPGMultiplayerManager.Forget();
		}

		static void Request(string line) {
			if (room != null) room.Close();
			string setting = Environment.GetEnvironmentVariable("GPG_ROOM_PORT");
			int port = string.IsNullOrEmpty(setting) ? 47700 : int.Parse(setting);
			Debug.Log(line + " (127.0.0.1:" + port + ")");
			room = new Room(port);
			Engine.frameHooks -= Drain;
			Engine.frameHooks += Drain;
			Engine.resetHooks -= Forget;
			Engine.resetHooks += Forget;
		}

		/// <summary>Raises the queued events on the frame loop's thread; a room left meanwhile raises nothing.</summary>
		static void Drain() {
			Action raise;
			while (events.TryDequeue(out raise)) {
				try { raise(); }
				catch (Exception e) { Engine.Report(e); }
			}
		}

		class Room {
			readonly int port;
			readonly object sendLock = new object();
			volatile bool closed;
			TcpListener listener;
			TcpClient client;
			NetworkStream stream;

			internal Room(int port) {
				this.port = port;
				new Thread(Run) { IsBackground = true }.Start();
			}

			bool Current { get { return room == this && !closed; } }

			void Run() {
				while (!closed) {
					TcpClient c = null;
					try {
						c = new TcpClient();
						c.Connect(IPAddress.Loopback, port);
					} catch (SocketException) {
						c.Dispose();
						c = Listen();
					}
					if (c != null && Join(c)) return;
					if (!closed) Thread.Sleep(200);
				}
			}

			TcpClient Listen() {
				try {
					listener = new TcpListener(IPAddress.Loopback, port);
					listener.Start();
					if (closed) return null;
					return listener.AcceptTcpClient();
				} catch (Exception e) when (e is SocketException || e is ObjectDisposedException) {
					return null;
				} finally {
					if (listener != null) listener.Stop();
					listener = null;
				}
			}

			/// <summary>Swaps the hellos, then reads the other side's messages until the connection ends.</summary>
			bool Join(TcpClient c) {
				client = c;
				if (closed) { c.Dispose(); return true; }
				string peerId, peerName;
				try {
					stream = c.GetStream();
					string me = (Environment.GetEnvironmentVariable("GPG_PLAYER_ID") ?? "") + "\n" + (Environment.GetEnvironmentVariable("GPG_PLAYER_NAME") ?? "");
					Send(Encoding.UTF8.GetBytes(me));
					string[] hello = Encoding.UTF8.GetString(Read()).Split('\n');
					peerId = hello[0];
					peerName = hello.Length > 1 ? hello[1] : "";
				} catch (Exception) {
					stream = null;
					c.Dispose();
					return false;
				}
				events.Enqueue(() => {
					if (!Current) return;
					Debug.Log("Play Games: room joined with " + peerName);
					GPGMultiplayerManager.RaiseRoomConnected();
				});
				try {
					while (true) {
						byte[] data = Read();
						events.Enqueue(() => { if (Current) GPGMultiplayerManager.RaiseMessage(peerId, data); });
					}
				} catch (Exception) {
					events.Enqueue(() => {
						if (!Current) return;
						Debug.Log("Play Games: " + peerName + " left the room");
						room = null;
						Close();
						GPGMultiplayerManager.RaiseDisconnected();
					});
				}
				return true;
			}

			byte[] Read() {
				byte[] head = new byte[4];
				stream.ReadExactly(head);
				byte[] data = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
				stream.ReadExactly(data);
				return data;
			}

			internal void Send(byte[] data) {
				NetworkStream s = stream;
				if (s == null || closed) return;
				byte[] frame = new byte[4 + data.Length];
				BinaryPrimitives.WriteInt32LittleEndian(frame, data.Length);
				data.CopyTo(frame, 4);
				try { lock (sendLock) s.Write(frame, 0, frame.Length); }
				catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
			}

			internal void Close() {
				closed = true;
				TcpListener l = listener;
				if (l != null) l.Stop();
				if (client != null) client.Dispose();
			}
		}
	}
}
