// Stand-in for the Unity engine's networking (legacy Network API), written from the game's callers:
// real TCP between processes on 127.0.0.1, the server relaying. Socket threads only queue work;
// every game-visible effect runs on the main thread in Poll or synchronously in the call.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RPCMode { Server = 0, Others = 1, OthersBuffered = 5, All = 2, AllBuffered = 6 }

	public enum NetworkConnectionError
	{
		NoError = 0, ConnectionFailed = 15, TooManyConnectedPlayers = 18, NATPunchthroughFailed = 73,
		AlreadyConnectedToAnotherServer = -1, CreateSocketOrThreadFailure = -2
	}

	public struct NetworkPlayer
	{
		internal int n;
		internal NetworkPlayer(int n) { this.n = n; }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.n == b.n; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.n != b.n; }
		public override bool Equals(object o) { return o is NetworkPlayer p && p.n == n; }
		public override int GetHashCode() { return n; }
		public override string ToString() { return n.ToString(); }
	}

	public static class Network
	{
		// Wire: each frame is an int32 length and a Msg (kind, sender, mode, view id, name, tagged args).
		internal enum K : byte { Rpc, Inst, DestroyObjs, RemoveRpcs, Welcome, Refuse }
		internal class Msg
		{
			public K Kind; public int Sender; public RPCMode Mode; public int View; public string Name = ""; public object[] Args = new object[0];
			public int Age;
		}
		class Conn
		{
			public TcpClient Tcp; public Stream S; public int Player;
			public Conn(TcpClient t) { Tcp = t; t.NoDelay = true; S = t.GetStream(); }
			public void Send(Msg m)
			{
				byte[] b = Encode(m);
				try { var w = new BinaryWriter(S); w.Write(b.Length); w.Write(b); w.Flush(); }
				catch { Close(); }
			}
			public void Close() { try { Tcp.Close(); } catch { } }
		}

		public static string natFacilitatorIP = "";
		public static int natFacilitatorPort = 50005;
		public static NetworkPlayer player { get { return new NetworkPlayer(me); } }
		public static bool isServer { get { return state == 1; } }
		public static bool isClient { get { return state == 3; } }
		/// <summary>
		/// Always false in this stub, whereas Unity checks whether the machine has a public IP
		/// address.
		/// </summary>
		public static bool HavePublicAddress() { return false; }

		static int state, me, session, maxConn, nextPlayer, instCount, polls, listenPort;
		static TcpListener listener;
		static Conn server;
		static readonly List<Conn> clients = new List<Conn>();
		static readonly List<Msg> buffer = new List<Msg>(), pending = new List<Msg>();
		static readonly List<KeyValuePair<int, GameObject>> spawned = new List<KeyValuePair<int, GameObject>>();
		internal static readonly List<NetworkView> views = new List<NetworkView>();
		static readonly ConcurrentQueue<KeyValuePair<int, Action>> inbox = new ConcurrentQueue<KeyValuePair<int, Action>>();
		internal static int ctxBase; internal static bool ctxDone;
		internal static bool sceneFresh = true; internal static int sceneLevel = -1, sceneN;

		static readonly List<PosixSignalRegistration> signals = new List<PosixSignalRegistration>();
		static Network()
		{
			AppDomain.CurrentDomain.ProcessExit += (s, e) => Drop();
			try { foreach (var sig in new[] { PosixSignal.SIGTERM, PosixSignal.SIGINT, PosixSignal.SIGHUP, PosixSignal.SIGQUIT }) signals.Add(PosixSignalRegistration.Create(sig, c => Drop())); }
			catch (PlatformNotSupportedException) { }
		}

		static void Post(int s, Action a) { inbox.Enqueue(new KeyValuePair<int, Action>(s, a)); }
		static void Tell(string msg, params object[] args) { Host.SendToAll(msg, args); }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (state != 0) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			// Unity's server listens on all interfaces and can use NAT; this stub listens on the
			// loopback address only and ignores useNat.
			var l = new TcpListener(IPAddress.Loopback, listenPort);
			try { l.Start(); } catch (SocketException) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
			listener = l; state = 1; me = 0; maxConn = connections; nextPlayer = 1; Network.listenPort = listenPort;
			int s = ++session;
			new Thread(() => {
				try { while (true) { var c = new Conn(l.AcceptTcpClient()); Post(s, () => Accepted(c, s)); } } catch { }
			}) { IsBackground = true }.Start();
			Post(s, () => Tell("OnServerInitialized"));
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(HostData host)
		{
			if (state != 0) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			int s = ++session;
			IPAddress ip;
			// Unlike Unity, which can connect to any reachable address, this stub refuses a host
			// whose first address is not a loopback address, reporting ConnectionFailed both as
			// the return value and through OnFailedToConnect on a later Poll.
			if (host == null || host.ip == null || host.ip.Length == 0 || !IPAddress.TryParse(host.ip[0], out ip) || !IPAddress.IsLoopback(ip))
			{
				Post(s, () => Tell("OnFailedToConnect", NetworkConnectionError.ConnectionFailed));
				return NetworkConnectionError.ConnectionFailed;
			}
			state = 2;
			int port = host.port;
			Task.Run(async () => {
				var t = new TcpClient();
				try
				{
					using (var cts = new CancellationTokenSource(3000)) await t.ConnectAsync(ip, port, cts.Token);
					var c = new Conn(t);
					if (s != session) { c.Close(); return; }
					Post(s, () => { server = c; Read(c, s); });
				}
				catch { t.Dispose(); Post(s, () => { state = 0; Tell("OnFailedToConnect", NetworkConnectionError.ConnectionFailed); }); }
			});
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			bool was = state == 1 || state == 3;
			Drop();
			if (was) Tell("OnDisconnectedFromServer");
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			var go = prefab as GameObject;
			var m = new Msg { Kind = K.Inst, Sender = me, Mode = RPCMode.OthersBuffered, View = (me + 1) * 10000000 + (++instCount) * 100,
				Name = go != null ? (go.prefabPath ?? go.name) : "", Args = new object[] { position, rotation } };
			Send(m, null);
			return Spawn(m, prefab);
		}

		public static void RemoveRPCs(NetworkPlayer p) { Send(new Msg { Kind = K.RemoveRpcs, Sender = me, Mode = RPCMode.Server, View = p.n }, null); }

		public static void DestroyPlayerObjects(NetworkPlayer p) { Send(new Msg { Kind = K.DestroyObjs, Sender = me, Mode = RPCMode.All, View = p.n }, null); }

		internal static void Poll()
		{
			sceneFresh = true; polls++;
			Retry();
			KeyValuePair<int, Action> e;
			while (inbox.TryDequeue(out e))
				if (e.Key == session)
					try { e.Value(); } catch (Exception x) { Debug.LogException(x); }
			Retry();
			MasterServer.Poll();
		}

		internal static void Reset()
		{
			Drop();
			views.Clear(); instCount = 0; ctxBase = 0; sceneFresh = true; sceneLevel = -1;
			MasterServer.ClearHostList(); MasterServer.Clear();
			KeyValuePair<int, Action> e;
			while (inbox.TryDequeue(out e)) { }
		}

		static void Drop()
		{
			session++; state = 0; me = 0;
			try { if (listener != null) listener.Stop(); } catch { }
			listener = null;
			if (server != null) server.Close();
			server = null;
			foreach (var c in clients) c.Close();
			clients.Clear(); buffer.Clear(); pending.Clear(); spawned.Clear();
			MasterServer.Unregister();
		}

		internal static int Connections { get { return clients.Count; } }
		internal static int MaxConnections { get { return maxConn; } }
		internal static int Port { get { return listenPort; } }

		static void Accepted(Conn c, int s)
		{
			if (clients.Count >= maxConn)
			{
				c.Send(new Msg { Kind = K.Refuse, View = (int)NetworkConnectionError.TooManyConnectedPlayers });
				c.Close(); return;
			}
			c.Player = nextPlayer++;
			clients.Add(c);
			Read(c, s);
			c.Send(new Msg { Kind = K.Welcome, View = c.Player });
			foreach (var b in buffer) c.Send(b);
			MasterServer.Update();
			Tell("OnPlayerConnected", new NetworkPlayer(c.Player));
		}

		static void Read(Conn c, int s)
		{
			new Thread(() => {
				try
				{
					var r = new BinaryReader(c.S);
					while (true) { int n = r.ReadInt32(); var m = Decode(r.ReadBytes(n)); Post(s, () => Received(c, m)); }
				}
				catch { }
				Post(s, () => Closed(c));
			}) { IsBackground = true }.Start();
		}

		static void Received(Conn c, Msg m)
		{
			if (state == 1)
			{
				if (!clients.Contains(c)) return;
				m.Sender = c.Player;
				Deliver(m); Relay(m);
			}
			else if (c != server) return;
			else if (m.Kind == K.Welcome) { me = m.View; state = 3; Tell("OnConnectedToServer"); }
			else if (m.Kind == K.Refuse) { Drop(); Tell("OnFailedToConnect", (NetworkConnectionError)m.View); }
			else Deliver(m);
		}

		static void Closed(Conn c)
		{
			c.Close();
			if (state == 1 && clients.Remove(c))
			{
				MasterServer.Update();
				Tell("OnPlayerDisconnected", new NetworkPlayer(c.Player));
			}
			else if (c == server)
			{
				bool was = state == 3;
				Drop();
				if (was) Tell("OnDisconnectedFromServer"); else Tell("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			}
		}

		// The originator: runs the local part at once, then hands the message to the server or the clients.
		internal static void Send(Msg m, NetworkView local)
		{
			if (m.Mode == RPCMode.All || m.Mode == RPCMode.AllBuffered || (m.Mode == RPCMode.Server && state != 3))
			{
				if (local != null) Invoke(local.gameObject, m.Name, m.Args); else Deliver(m);
			}
			if (state == 3) server.Send(m);
			else if (state == 1) Relay(m);
		}

		static void Relay(Msg m)
		{
			if (m.Mode != RPCMode.Server) foreach (var c in clients.ToArray()) if (c.Player != m.Sender) c.Send(m);
			if (m.Mode == RPCMode.OthersBuffered || m.Mode == RPCMode.AllBuffered) buffer.Add(m);
		}

		static void Deliver(Msg m)
		{
			switch (m.Kind)
			{
				case K.Rpc:
					NetworkView v = pending.Exists(p => p.View == m.View) ? null : Find(m.View);
					// Unity does not hold an RPC for a view it cannot find; this stub queues it,
					// and also queues any later RPC for a view that already has one waiting so
					// their order is kept, and Retry tries again on each Poll until 900 polls have
					// passed.
					if (v == null) { m.Age = polls; pending.Add(m); }
					else Invoke(v.gameObject, m.Name, m.Args);
					break;
				case K.Inst:
					var prefab = Resources.Load(m.Name);
					if (prefab == null) Debug.Log("Network.Instantiate: no prefab " + m.Name);
					else Spawn(m, prefab);
					break;
				case K.RemoveRpcs:
					if (state == 1) buffer.RemoveAll(b => b.Kind == K.Rpc && b.Sender == m.View);
					break;
				case K.DestroyObjs:
					if (state == 1) buffer.RemoveAll(b => (b.Kind == K.Inst && b.Sender == m.View) || (b.Kind == K.Rpc && NetworkViewID.OwnerOf(b.View) == m.View));
					foreach (var kv in spawned) if (kv.Key == m.View && kv.Value != null) Object.Destroy(kv.Value);
					spawned.RemoveAll(kv => kv.Key == m.View);
					break;
			}
		}

		static void Retry()
		{
			if (pending.Count == 0) return;
			var list = pending.ToArray();
			pending.Clear();
			foreach (var m in list)
			{
				if (polls - m.Age > 900) continue;
				NetworkView v = pending.Exists(p => p.View == m.View) ? null : Find(m.View);
				if (v == null) pending.Add(m); else Invoke(v.gameObject, m.Name, m.Args);
			}
		}

		static Object Spawn(Msg m, Object prefab)
		{
			ctxBase = m.View; ctxDone = false;
			Object o;
			try { o = Object.Instantiate(prefab, (Vector3)m.Args[0], (Quaternion)m.Args[1]); }
			finally { ctxBase = 0; }
			var go = o as GameObject;
			if (go != null) { AssignTree(go, m.View); spawned.Add(new KeyValuePair<int, GameObject>(m.Sender, go)); }
			return o;
		}

		internal static void AssignTree(GameObject root, int baseId)
		{
			int i = 0;
			Walk(root.transform, t => { foreach (var v in t.gameObject.GetComponents<NetworkView>()) v.SetId(baseId + i++); });
			ctxDone = true;
		}

		static void Walk(Transform t, Action<Transform> f) { f(t); foreach (Transform c in t) Walk(c, f); }

		static NetworkView Find(int id)
		{
			views.RemoveAll(v => v == null);
			for (int i = views.Count - 1; i >= 0; i--) if (views[i].id == id) return views[i];
			return null;
		}

		static void Invoke(GameObject go, string name, object[] args)
		{
			if (go == null) return;
			foreach (var comp in go.GetComponents<Component>())
			{
				if (comp == null) continue;
				var ms = Host.FindMethods(comp.GetType(), name).Where(mi => mi.IsDefined(typeof(RPCAttribute), true));
				foreach (var mi in ms)
				{
					var ps = mi.GetParameters();
					if (ps.Length != args.Length) { Debug.Log("RPC " + name + ": wrong number of arguments"); continue; }
					var a = new object[args.Length];
					try
					{
						for (int i = 0; i < a.Length; i++)
							a[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], ps[i].ParameterType);
						mi.Invoke(comp, a);
					}
					catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
					catch (Exception e) { Debug.LogError("RPC " + name + ": " + e.Message); }
				}
			}
		}

		static byte[] Encode(Msg m)
		{
			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write((byte)m.Kind); w.Write(m.Sender); w.Write((byte)m.Mode); w.Write(m.View); w.Write(m.Name ?? "");
			w.Write(m.Args.Length);
			// Only null, int, float, bool, string, Vector3, Quaternion and NetworkPlayer are
			// encoded and anything else throws, whereas Unity's RPCs also accept NetworkViewID
			// arguments.
			foreach (var a in m.Args)
			{
				if (a == null) w.Write('n');
				else if (a is int) { w.Write('i'); w.Write((int)a); }
				else if (a is float) { w.Write('f'); w.Write((float)a); }
				else if (a is bool) { w.Write('b'); w.Write((bool)a); }
				else if (a is string) { w.Write('s'); w.Write((string)a); }
				else if (a is Vector3) { var v = (Vector3)a; w.Write('v'); w.Write(v.x); w.Write(v.y); w.Write(v.z); }
				else if (a is Quaternion) { var q = (Quaternion)a; w.Write('q'); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); }
				else if (a is NetworkPlayer) { w.Write('p'); w.Write(((NetworkPlayer)a).n); }
				else throw new ArgumentException("RPC argument type not supported: " + a.GetType());
			}
			return ms.ToArray();
		}

		static Msg Decode(byte[] b)
		{
			var r = new BinaryReader(new MemoryStream(b));
			var m = new Msg { Kind = (K)r.ReadByte(), Sender = r.ReadInt32(), Mode = (RPCMode)r.ReadByte(), View = r.ReadInt32(), Name = r.ReadString() };
			m.Args = new object[r.ReadInt32()];
			for (int i = 0; i < m.Args.Length; i++)
			{
				switch (r.ReadChar())
				{
					case 'i': m.Args[i] = r.ReadInt32(); break;
					case 'f': m.Args[i] = r.ReadSingle(); break;
					case 'b': m.Args[i] = r.ReadBoolean(); break;
					case 's': m.Args[i] = r.ReadString(); break;
					case 'v': m.Args[i] = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); break;
					case 'q': m.Args[i] = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); break;
					case 'p': m.Args[i] = new NetworkPlayer(r.ReadInt32()); break;
				}
			}
			return m;
		}
	}
}
