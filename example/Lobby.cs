// The host's part: level 0, the lobby, as its scene holds it. Every load builds a fresh ServerCore:
// the game drops the kept one on its way back here (ServerControl destroys itself on a disconnect,
// and at level 0 when its lobby is gone).
using UnityEngine;

public static class Lobby
{
	public static void Build()
	{
		var gui = Kit.Add<dfGUIManager>("Gui", null, "Gui");
		gui.gameObject.AddComponent<dfInputManager>().levelNumber = 0;

		var cam = Kit.Obj("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		var cm = cam.AddComponent<CameraAudioMainMenu>();
		Kit.Add<RotateAround>("Background");

		// The splash sits under a root of its own, which it keeps across the load; it is see-through
		// until StartSplash.
		var splashRoot = Kit.Obj("SplashRoot");
		var sprite = Kit.Add<dfTextureSprite>("Splash", splashRoot.transform);
		sprite.Opacity = 0;
		var splash = sprite.gameObject.AddComponent<SplashScreen>();
		splash.splash = sprite;
		splash.slider = Kit.Ctl<dfSlider>("SplashSlider", sprite);
		splash.splashText = Kit.Ctl<dfLabel>("SplashText", sprite, "Loading...");
		splash.splashText.Opacity = 0;
		Kit.Bind(sprite, splash, "Klikni");

		var dm = Kit.Add<DfManager>("DFManager", gui.transform, "DFManager");
		dm.cm = cm;
		dm.splashScreen = splash;
		Kit.Bind(Kit.Ctl<dfButton>("btnPlay", dm, "Play"), dm, "OnPlayClick");
		Kit.Bind(Kit.Ctl<dfButton>("btnDeathmatch", dm, "Deathmatch"), dm, "OnDeathMatchClick");
		Kit.Bind(Kit.Ctl<dfButton>("btnCooperative", dm, "Cooperative"), dm, "OnCooperativeClick");
		dm.lblMode = Kit.Ctl<dfLabel>("lblMode", dm);
		dm.txtName = Kit.Ctl<dfTextbox>("txtName", dm);
		Kit.Bind(dm.txtName, dm, "OnNameChanged", "TextChanged");
		dm.txtPassword = Kit.Ctl<dfTextbox>("txtPassword", dm);
		Kit.Bind(Kit.Ctl<dfButton>("btnSearch", dm, "Search"), dm, "OnSearchClick");
		Kit.Bind(Kit.Ctl<dfButton>("btnCreate", dm, "Create"), dm, "OnCreateClick");
		Kit.Bind(Kit.Ctl<dfButton>("btnSinglePlayer", dm, "Single player"), dm, "OnSinglePlayerClick");
		dm.roomList = Kit.Ctl<dfScrollPanel>("RoomList", dm);

		// The room row template, kept inactive beside the list and cloned into it.
		var rowPanel = Kit.Ctl<dfPanel>("Room", dm);
		var room = rowPanel.gameObject.AddComponent<Room>();
		room.lblroomName = Kit.Ctl<dfLabel>("lblRoomName", rowPanel);
		room.lblRoomPlayerCount = Kit.Ctl<dfLabel>("lblRoomPlayers", rowPanel);
		room.lblRoomServerLocation = Kit.Ctl<dfLabel>("lblRoomLocation", rowPanel);
		room.btnJoin = Kit.Bind(Kit.Ctl<dfButton>("btnJoin", rowPanel, "Join"), room, "SendDataToDFManagerLocal");
		rowPanel.gameObject.SetActive(false);
		dm.roomTemplate = rowPanel.gameObject;

		// Coins, the market of gold-coin products with its confirmation, and the shop behind them.
		Kit.Ctl<dfLabel>("lblCoins", gui).gameObject.AddComponent<CoinsControl>();
		var info = Kit.Ctl<dfLabel>("Info", gui);
		info.Opacity = 0;
		var fade = info.gameObject.AddComponent<dfTweenFloat>();
		fade.Target = new dfComponentMemberInfo { Component = info, MemberName = "Opacity" };
		fade.StartValue = 1;
		fade.Length = 3;
		var market = Kit.Ctl<dfPanel>("Market", gui);
		market.gameObject.AddComponent<Market>();
		market.gameObject.AddComponent<Shop>();
		Kit.Ctl<dfButton>("btnMarket", market, "Market").gameObject.AddComponent<MarketShow>();
		int[] amounts = { 13, 40, 70, 145, 290, 700, 1800 };
		for (int i = 0; i < amounts.Length; i++)
			Kit.Ctl<dfButton>("btnShooter" + (i + 1), market, amounts[i] + " coins").gameObject.AddComponent<MarketItem>().Name = "shooter" + (i + 1);
		var confirm = Kit.Ctl<dfPanel>("ConfirmMarket", gui);
		confirm.Opacity = 0;
		var dialog = confirm.gameObject.AddComponent<ConfirmDialogMarket>();
		dialog.panelMarket = market;
		dialog.label = Kit.Ctl<dfLabel>("lblConfirmMarket", confirm);
		var show = confirm.gameObject.AddComponent<dfTweenFloat>();
		show.TweenName = "Show";
		show.Target = new dfComponentMemberInfo { Component = confirm, MemberName = "Opacity" };
		show.EndValue = 1;
		show.Length = 0.5f;

		var core = Kit.Obj("ServerCore", null, "ServerCore");
		core.AddComponent<ServerControl>().dFGUIManager = dm;
		core.AddComponent<PlayerDatabase>();
		core.AddComponent<CommunicationWindow>();
		core.AddComponent<NetworkView>();
	}
}
