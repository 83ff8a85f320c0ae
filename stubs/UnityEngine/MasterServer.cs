// Stand-in for the Unity engine's networking (MasterServer, HostData), written from the game's
// callers. The registry is a folder (UNITY_MASTER, default <temp>/unity-master) holding one file per
// hosting process; ipAddress and port are kept and never dialled.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public enum MasterServerEvent { RegistrationFailedNoServer = 2, RegistrationSucceeded = 3, HostListReceived = 4 }

	public class HostData
	{
		public string gameName, comment;
		public string[] ip;
		public int port, connectedPlayers, playerLimit;
	}

	public static class MasterServer
	{
		public static string ipAddress = "";
		public static int port;

		static string[] reg;
		static string requested;
		static HostData[] list = new HostData[0];
		static readonly List<MasterServerEvent> events = new List<MasterServerEvent>();

		static string Folder
		{
			get
			{
				var d = Environment.GetEnvironmentVariable("UNITY_MASTER");
				return string.IsNullOrEmpty(d) ? Path.Combine(Path.GetTempPath(), "unity-master") : d;
			}
		}
		static int Pid { get { return Environment.ProcessId; } }
		static string Stamp(Process p) { return p.Id + " " + p.StartTime.Ticks; }
		static string Own { get { return Path.Combine(Folder, "host-" + Pid + ".txt"); } }
		static string Line(string s) { return (s ?? "").Replace('\r', ' ').Replace('\n', ' '); }

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			if (!Network.isServer) { events.Add(MasterServerEvent.RegistrationFailedNoServer); return; }
			reg = new[] { Line(gameTypeName), Line(gameName), Line(comment) };
			Update();
			events.Add(MasterServerEvent.RegistrationSucceeded);
		}

		public static void RequestHostList(string gameTypeName) { requested = gameTypeName ?? ""; }

		public static HostData[] PollHostList() { return list; }

		public static void ClearHostList() { list = new HostData[0]; }

		internal static void Update()
		{
			if (reg == null) return;
			try
			{
				Directory.CreateDirectory(Folder);
				string tmp = Own + ".tmp";
				File.WriteAllLines(tmp, new[] { Stamp(Process.GetCurrentProcess()), reg[0], reg[1], reg[2], "127.0.0.1", Network.Port.ToString(),
					(Network.Connections + 1).ToString(), (Network.MaxConnections + 1).ToString() });
				File.Move(tmp, Own, true);
			}
			catch (Exception e) { Debug.Log("MasterServer: cannot write " + Own + ": " + e.Message); }
		}

		internal static void Unregister()
		{
			if (reg == null) return;
			reg = null;
			try { File.Delete(Own); } catch { }
		}

		internal static void Clear() { events.Clear(); requested = null; }

		internal static void Poll()
		{
			if (requested != null)
			{
				list = Read(requested).ToArray();
				requested = null;
				events.Add(MasterServerEvent.HostListReceived);
			}
			if (events.Count == 0) return;
			var evs = events.ToArray();
			events.Clear();
			foreach (var e in evs) Host.SendToAll("OnMasterServerEvent", e);
		}

		static List<HostData> Read(string type)
		{
			var res = new List<HostData>();
			string[] files;
			try { files = Directory.GetFiles(Folder, "host-*.txt"); } catch { return res; }
			Array.Sort(files, StringComparer.Ordinal);
			foreach (var f in files)
			{
				try
				{
					var l = File.ReadAllLines(f);
					// Unity's master server drops departed hosts itself; here the reader deletes a
					// file whose stamp no longer matches a live process with that id and a start
					// time within one second, and treats this process's own file as dead once it
					// has unregistered.
					if (!Alive(l[0])) { File.Delete(f); continue; }
					if (l[1] != type) continue;
					res.Add(new HostData { gameName = l[2], comment = l[3], ip = new[] { l[4] }, port = int.Parse(l[5]),
						connectedPlayers = int.Parse(l[6]), playerLimit = int.Parse(l[7]) });
				}
				catch { }
			}
			return res;
		}

		static bool Alive(string stamp)
		{
			var a = stamp.Split(' ');
			try { using (var p = Process.GetProcessById(int.Parse(a[0]))) return !p.HasExited && Math.Abs(p.StartTime.Ticks - long.Parse(a[1])) < TimeSpan.TicksPerSecond && (p.Id != Pid || reg != null); }
			catch { return false; }
		}
	}
}
