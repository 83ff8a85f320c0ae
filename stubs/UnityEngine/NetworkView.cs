// Stand-in for the Unity engine's networking (NetworkView, NetworkViewID, [RPC]), written from the
// game's callers. Scene views take ids level*1000+n in creation order while a level loads;
// Network.Instantiate gives (owner+1)*10000000+k*100+n, so a view id also names its owner.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public class RPCAttribute : Attribute { }

	public struct NetworkViewID
	{
		internal int id;
		internal NetworkViewID(int id) { this.id = id; }
		/// <summary>
		/// In this stub the owner comes from the id's number alone: 20000305 gives 20000305 /
		/// 10000000 - 1 = player 1, and any id below 10000000 gives player 0.
		/// </summary>
		internal static int OwnerOf(int id) { return id >= 10000000 ? id / 10000000 - 1 : 0; }
		public bool isMine { get { return OwnerOf(id) == Network.player.n; } }
		public NetworkPlayer owner { get { return new NetworkPlayer(OwnerOf(id)); } }
		public override string ToString() { return "ViewID " + id; }
	}

	public sealed class NetworkView : Behaviour
	{
		[NonSerialized] internal int id;

		public NetworkViewID viewID
		{
			get
			{
				if (id == 0 && Network.ctxBase != 0 && !Network.ctxDone) Network.AssignTree(transform.root.gameObject, Network.ctxBase);
				return new NetworkViewID(id);
			}
		}
		public bool isMine { get { return viewID.isMine; } }
		public NetworkPlayer owner { get { return viewID.owner; } }

		internal void SetId(int v)
		{
			id = v;
			if (!Network.views.Contains(this)) Network.views.Add(this);
		}

		NetworkView()
		{
			if (!Host.LoadingLevel || Network.ctxBase != 0 || Host.buildingAsset) return;
			if (Network.sceneFresh || Network.sceneLevel != Application.loadedLevel)
			{
				Network.sceneFresh = false; Network.sceneLevel = Application.loadedLevel; Network.sceneN = 0;
			}
			SetId(Network.sceneLevel * 1000 + ++Network.sceneN);
		}

		void Awake()
		{
			if (id == 0 && Network.ctxBase != 0 && !Network.ctxDone) Network.AssignTree(transform.root.gameObject, Network.ctxBase);
		}

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Network.Send(new Network.Msg { Kind = Network.K.Rpc, Sender = Network.player.n, Mode = mode, View = viewID.id, Name = name, Args = args ?? new object[0] }, this);
		}
	}
}
