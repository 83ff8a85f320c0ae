// The host's part: level 1, the arena, as its scene holds it. The manager comes first: its
// NetworkView takes the level's first id (then BombPool's, then the HUD's) and its Awake puts the
// HUD and the options away before they wake. Templates the code clones sit under an inactive holder.
using UnityEngine;

public static class Arena
{
	/// <summary>
	/// Builds the whole level in one pass, and the order of the steps matters. Fields of
	/// GameManager and StatDisplay are filled as each object is made. Controls that later steps
	/// need, such as pnlChat, shopPanel and btnShop, are kept in locals until then. When guiMain is
	/// true, the manager also gets GUIMain and the method ends by adding a ServerCore.
	/// </summary>
	public static void Build(bool guiMain)
	{
		var manager = Kit.Obj("manager", null, "manager");
		var gm = manager.AddComponent<GameManager>();
		var splegg = manager.AddComponent<SpleggGameManager>();
		// Mat returns null for a name that is missing from Resources or is not a Material, so a
		// missing asset leaves the field null rather than failing here.
		splegg.chunkMaterial = Mat("chunkMaterial");
		splegg.waterMaterial = Mat("waterMaterial");
		manager.AddComponent<NetworkView>();
		if (guiMain) manager.AddComponent<GUIMain>();
		gm.decal8Materials = new[] { Mat("decal8") };

		// The world, laid on the 20 x 20 floor of TerenData/Start_1 (cubes at height 0): terrain
		// parent, spawns, sky, portals, death zone, footstep zones (the level's grounds; level 1 loads no
		// metal clip, so no WalkingSoundSpace, which falls back to metal on leaving), egg pool.
		Kit.Obj("Teren", null, "Teren");
		// Points places three children at x = 4, 9 and 14. For red, that gives redSpawns0 at (4,
		// 2.3, 3) up to redSpawns2 at (14, 2.3, 3). Blue uses the same x values at z = 16, near
		// the far side of the floor.
		gm.redSpawns = Points("redSpawns", 3);
		gm.blueSpawns = Points("blueSpawns", 16);
		// The spleggSpawnPos parent is created but not stored on any field.
		Points("spleggSpawnPos", 10);
		// (10, 0, 10) is the centre of the 20 x 20 floor, so the sun hangs 60 units straight above
		// the middle.
		var sky = Kit.Obj("Nebo", new Vector3(10, 0, 10));
		gm.mesec = Kit.Obj("mesec", new Vector3(10, 60, 10), sky.transform);
		gm.mesec.AddComponent<MeshRenderer>().material = Mat("sunce");
		gm.mesec.AddComponent<SpinAround>();
		gm.dan = Kit.Obj("dan", sky.transform);
		gm.danPloca = Kit.Obj("danPloca", sky.transform);
		gm.noc = Kit.Obj("noc", sky.transform);
		gm.nocPloca = Kit.Obj("nocPloca", sky.transform);
		// Only the day objects start active; the night pair is switched off.
		gm.noc.SetActive(false);
		gm.nocPloca.SetActive(false);
		// i runs 1 to 11, so the portals stand at x = 1.7 up to 18.7 along the z = 19.5 row. They
		// stay inside the floor's 0..20 range.
		for (int i = 1; i <= 11; i++)
			Zone("Vrata" + i, new Vector3(1.7f * i, 1.5f, 19.5f), new Vector3(1, 2, 1)).AddComponent<PortalSplegg>();
		// The box is centred at y = -50 and is 20 tall, so it spans y -60 to -40. It covers 400 x
		// 400 around the floor's centre and catches anything that falls off.
		Zone("DeathZone", new Vector3(10, -50, 10), new Vector3(400, 20, 400)).AddComponent<DeathCollider>();
		// Each footstep zone is 10 wide. Grass covers x 0..10 and concrete x 10..20, and both run
		// the full z 0..20 at y 1..3.
		Zone("trava", new Vector3(5, 2, 10), new Vector3(10, 2, 20)).AddComponent<WalkingSoundTrigger>();
		Zone("beton", new Vector3(15, 2, 10), new Vector3(10, 2, 20)).AddComponent<WalkingSoundTrigger>();
		Zone("DontJump", new Vector3(0.5f, 1.5f, 0.5f), new Vector3(1, 2, 1)).AddComponent<DontJump>();
		// RotatePortal sits in the corner across x from DontJump. Its two targets are the centres
		// of the grass half (5, 2.3, 10) and the concrete half (15, 2.3, 10), at spawn height.
		Zone("RotatePortal", new Vector3(19.5f, 1.5f, 0.5f), new Vector3(1, 2, 1)).AddComponent<RotatePortal>().whereToPlaces =
			new[] { Kit.Obj("PortalPoint1", new Vector3(5, 2.3f, 10)).transform, Kit.Obj("PortalPoint2", new Vector3(15, 2.3f, 10)).transform };
		Kit.Obj("BombPool").AddComponent<BombPool>().gameObject.AddComponent<NetworkView>();

		var gui = Kit.Add<dfGUIManager>("Gui", null, "Gui");
		// The input manager is told which level it serves; the lobby uses 0.
		gui.gameObject.AddComponent<dfInputManager>().levelNumber = 1;
		var uiCamera = Kit.Obj("UICamera", gui.transform);
		uiCamera.AddComponent<Camera>();
		gm.camOptions = uiCamera.AddComponent<CameraOptions>();
		gm.pnlLoading = Kit.Ctl<dfPanel>("pnlLoading", gui);
		// Info starts with empty text, and its "Info" tween runs its opacity from 1 to 0 over 2
		// seconds.
		gm.lblInfo = Kit.Ctl<dfLabel>("Info", gui, "");
		Fade(gm.lblInfo, "Info", 1, 0);
		Kit.Ctl<dfLabel>("lblDragCursor", gui).gameObject.AddComponent<Drag_Cursor>();
		// GameManager and StatDisplay share this one five-element array (see the stat.bars line),
		// so both see the same bars.
		gm.bars = new GameObject[5];
		for (int i = 0; i < gm.bars.Length; i++)
		{
			// The bars are named barPlayer1 to barPlayer5. Each is tagged ProgressBar, follows an
			// object, and starts inactive.
			var bar = Kit.Ctl<dfProgressBar>("barPlayer" + (i + 1), gui);
			bar.tag = "ProgressBar";
			bar.gameObject.AddComponent<FollowObject>();
			(gm.bars[i] = bar.gameObject).SetActive(false);
		}

		// The HUD: the object GameManager.hud and its panel pnlHud, with StatDisplay and its chat (the
		// chat box's submitted text goes to StatDisplay.SendMessageToEveryone).
		var hud = gm.pnlHud = Kit.Ctl<dfPanel>("pnlHud", gui);
		// GameManager keeps the same HUD twice: pnlHud holds the dfPanel and hud holds its
		// GameObject.
		gm.hud = hud.gameObject;
		var stat = hud.gameObject.AddComponent<StatDisplay>();
		hud.gameObject.AddComponent<NetworkView>();
		gm.pnlJoystick = Kit.Ctl<dfPanel>("pnlJoystick", hud);
		// The left joystick is shared by GameManager and StatDisplay; the right one is not stored
		// on either.
		gm.joystick = stat.joystick = Kit.Ctl<dfTouchJoystick>("LeftJoystick", gm.pnlJoystick);
		Kit.Ctl<dfTouchJoystick>("RightJoystick", gm.pnlJoystick);
		var radar = Kit.Ctl<dfSprite>("Radar", hud);
		gm.radarMain = stat.radarMain = radar.gameObject.AddComponent<RadarMain>();
		stat.bars = gm.bars;
		gm.sprtCross = Kit.Ctl<dfSprite>("sprtCross", hud);
		// The flash sprite starts hidden, and its "flash" tween fades opacity from 1 to 0.
		gm.flash = Fade(Kit.Ctl<dfSprite>("sprtFlash", hud, null, false), "flash", 1, 0);
		gm.lblTimer = Kit.Ctl<dfLabel>("lblTimer", hud, "Time: 10");
		gm.lblSpleggersLeft = Kit.Ctl<dfLabel>("lblSpleggersLeft", hud, "", false);
		// Who joined or left shows on every panel, not only in the HUD, which is away until one plays.
		gm.lblWhoJoined = Kit.Ctl<dfLabel>("lblWhoJoined", gui, "", false);
		Fade(gm.lblWhoJoined, "WhoJoined", 1, 0);
		gm.lblControls = Kit.Ctl<dfLabel>("lblControls", hud);
		gm.lblItemName = Kit.Ctl<dfLabel>("lblItemName", hud, "");
		gm.btnMenu = Button("btnMenu", hud, "Menu", gm, "MenuOptionsShow");
		Button("btnScore", hud, "Score", gm, "ShowScoreDeathMatchPanel");
		// The shop button's target window is set later, once pnlShop exists.
		var btnShop = Kit.Ctl<dfButton>("btnShop", hud, "Shop").gameObject.AddComponent<ShowMenuWindow>();
		gm.spnlPoints = Kit.Ctl<dfScrollPanel>("spnlPoints", hud);
		var chat = Kit.Ctl<dfPanel>("pnlChat", hud);
		stat.textLabel = Kit.Ctl<dfRichTextLabel>("lblChat", chat, "");
		var txtChat = Kit.Ctl<dfTextbox>("txtChat", chat);
		txtChat.gameObject.AddComponent<TextBoxFocus>();
		// Unlike the buttons, this binding listens to TextSubmitted instead of the default Click.
		Kit.Bind(txtChat, stat, "SendMessageToEveryone", "TextSubmitted");
		Kit.Ctl<dfButton>("btnSend", chat, "Send").gameObject.AddComponent<SendMessageToEveryone>().textBox = txtChat;
		gm.pnlForAnimator = Kit.Ctl<dfPanel>("pnlForAnimator", hud);
		gm.pnlForAudience = Kit.Ctl<dfPanel>("pnlForAudience", hud, null, false);
		// StatDisplay gets the HUD and its two child panels as one array.
		stat.panels = new[] { hud, gm.pnlForAnimator, gm.pnlForAudience };
		gm.btnBlocks = Button("btnBlocks", gm.pnlForAnimator, "Blocks", gm, "BlocksFromHud");
		// Sets the sprite name "0" on the block sprite inside btnBlocks.
		Kit.Ctl<dfSprite>("sprBlock", gm.btnBlocks).SpriteName = "0";
		gm.btnKramp = Button("btnKramp", gm.pnlForAnimator, "Delete", gm, "Kramp");
		// The delete button uses the same "delete" sprite for its background and focused states.
		gm.btnKramp.BackgroundSprite = gm.btnKramp.FocusSprite = "delete";
		gm.btnJump = Button("btnJump", gm.pnlForAnimator, "Jump", gm, "JumpNow");
		Button("btnBuild", gm.pnlForAnimator, "Build", gm, "CreateDeleteBlock");
		// The colour list starts hidden and is sized 300 x 400, larger than the 200 x 300 that
		// List gives.
		gm.sPnlCubeColors = Kit.Ctl<dfScrollPanel>("sPnlCubeColors", gm.pnlForAnimator, null, false);
		gm.sPnlCubeColors.Size = new Vector2(300, 400);

		// The team panel (cooperative), its three lists and buttons.
		var team = Kit.Ctl<dfPanel>("pnlTeam", gui, null, false);
		// pnlTeam is stored as its GameObject, as are pnlDeathMatch and the templates, while other
		// panels are stored as dfPanel.
		gm.pnlTeam = team.gameObject;
		gm.spnlNeutralTeam = List("spnlNeutralTeam", team);
		gm.spnlRedTeam = List("spnlRedTeam", team);
		gm.spnlBlueTeam = List("spnlBlueTeam", team);
		Button("btnNeutralTeam", team, "Neutral", gm, "AddPlayerToNeutralTeam");
		Button("btnRedTeam", team, "Red", gm, "AddPlayerToRedTeam");
		Button("btnBlueTeam", team, "Blue", gm, "AddPlayerToBlueTeam");
		Button("btnJoinGame", team, "Join game", gm, "JoinGame");
		Button("btnLeaveTeam", team, "Leave", gm, "LeaveSelectTeam");

		// The deathmatch panel, which is also the score panel, with the per-mode score lists.
		var dm = Kit.Ctl<dfPanel>("pnlDeathMatch", gui, null, false);
		gm.pnlDeathMatch = dm.gameObject;
		gm.txtSpriteBackground = Kit.Ctl<dfTextureSprite>("txtSpriteBackground", dm);
		gm.lblScoreTitle = Kit.Ctl<dfLabel>("lblScoreTitle", dm, "Score", false);
		gm.spnlDeathMatch = List("spnlDeathMatch", dm);
		gm.barDM = Kit.Ctl<dfScrollbar>("barDM", dm);
		gm.spnlScoreRed = List("spnlScoreRed", dm);
		gm.barRed = Kit.Ctl<dfScrollbar>("barRed", dm);
		gm.spnlScoreBlue = List("spnlScoreBlue", dm);
		gm.barBlue = Kit.Ctl<dfScrollbar>("barBlue", dm);
		gm.bntJoinDMGame = Button("bntJoinDMGame", dm, "Join game", gm, "JoinDMGame");
		gm.bntRestartDMGame = Button("bntRestartDMGame", dm, "Restart", gm, "RestartDMGame");
		gm.btnResumeGame = Button("btnResumeGame", dm, "Resume", gm, "HideScoreDeathMatchPanel");
		// Inside the hidden panel, only Resume is also hidden on its own, so showing the panel
		// shows the other buttons but not Resume.
		gm.btnResumeGame.IsVisible = false;
		gm.btnBack = Button("btnBack", dm, "Leave", gm, "LeaveDeathMatch");

		gm.pnlGameOver = Kit.Ctl<dfPanel>("pnlGameOver", gui, null, false);
		gm.lblWinnerSplegger = Kit.Ctl<dfLabel>("lblWinnerSplegger", gm.pnlGameOver, "");
		Button("btnCloseGameOver", gm.pnlGameOver, "Close", gm, "CloseGameOver");

		gm.pnlWarning = Kit.Ctl<dfPanel>("pnlWarning", gui, null, false);
		// The warning and global-notification panels fade in from 0 to 1, the reverse of the Info
		// and flash tweens.
		gm.tweenWarning = Fade(gm.pnlWarning, "Warning", 0, 1);
		gm.lblWarningTitle = Kit.Ctl<dfLabel>("lblWarningTitle", gm.pnlWarning, "");
		gm.lblWarningText = Kit.Ctl<dfLabel>("lblWarningText", gm.pnlWarning, "");
		gm.giftSprite = Kit.Ctl<dfSlicedSprite>("giftSprite", gm.pnlWarning);
		Button("btnWarningOk", gm.pnlWarning, "OK", gm, "NotificationVisibility");

		gm.pnlGlobalNotification = Kit.Ctl<dfPanel>("pnlGlobalNotification", gui, null, false);
		gm.tweenGNotification = Fade(gm.pnlGlobalNotification, "GlobalNotification", 0, 1);
		gm.lblGNotificationText = Kit.Ctl<dfLabel>("lblGNotificationText", gm.pnlGlobalNotification, "");
		Button("btnGNotificationOk", gm.pnlGlobalNotification, "OK", gm, "GlobalNotificationVisibility");

		gm.pnlDeadManChoice = Kit.Ctl<dfPanel>("pnlDeadManChoice", gui, null, false);
		// Two tweens sit on one panel, told apart by name: iDied fades it in and iReincarnate
		// fades it out.
		gm.iDied = Fade(gm.pnlDeadManChoice, "iDied", 0, 1);
		gm.iReincarnate = Fade(gm.pnlDeadManChoice, "iReincarnate", 1, 0);
		Button("btnRespawn", gm.pnlDeadManChoice, "Play on", gm, "RespawnKilled");
		Button("btnLeaveDead", gm.pnlDeadManChoice, "Leave", gm, "BackToMainMenu");

		// Options: the menu window, the shop and its confirm dialog; GameManager.pnlOptions.
		var options = Kit.Ctl<dfPanel>("pnlOptions", gui);
		// The options root itself stays visible; its menu and shop windows are created hidden.
		gm.pnlOptions = options.gameObject;
		var menu = gm.pnlMenuOptions = Kit.Ctl<dfPanel>("pnlMenuOptions", options, null, false);
		var menuOptions = menu.gameObject.AddComponent<MenuOptions>();
		// The chat toggle acts on the HUD's pnlChat panel, passed in from above.
		menuOptions.con = chat;
		var lstChat = Kit.Ctl<dfPanel>("lstChat", menu).gameObject.AddComponent<DemoListField>();
		// Index 0 is off and 1 is on, so chat starts on. Changing the index calls ChatActivated.
		lstChat.Items = new[] { "Chat off", "Chat on" };
		lstChat.selectedIndex = 1;
		Kit.Bind(lstChat, menuOptions, "ChatActivated", "SelectedIndexChanged");
		var sound = Kit.Ctl<dfPanel>("pnlSound", menu);
		Kit.Ctl<dfButton>("btnSound", menu, "Sound").gameObject.AddComponent<ShowMenuWindow>().menuWindow = sound;
		var music = Kit.Ctl<dfSlider>("sldMusic", sound).gameObject.AddComponent<BackgroundSoundControl>();
		// Reset calls the slider's BackgroundSoundControl, not GameManager.
		Button("btnResetMusic", sound, "Reset", music, "ResetBackgroundSound");
		Button("btnSendScore", menu, "Send score", gm, "SendScoreNow");
		Button("btnCloseOptions", menu, "Back", gm, "MenuOptionsHide");
		Button("btnLeave", menu, "Leave game", gm, "BackToMainMenu");

		var shopPanel = gm.pnlShop = Kit.Ctl<dfPanel>("pnlShop", options, null, false);
		btnShop.menuWindow = shopPanel;
		var shop = shopPanel.gameObject.AddComponent<Shop>();
		Kit.Ctl<dfLabel>("lblCoins", shopPanel).gameObject.AddComponent<CoinsControl>();
		// Each gun gets a button named after it, with four children named Name+Price, Rate, Ammo
		// and Power. Grenade types get a Bomb component, all others a Gun. Every item binds its
		// handler to the one Shop's WeaponActivated event, so that event reaches each item.
		foreach (var def in GunDefinition.AllGuns)
		{
			var item = Kit.Ctl<dfButton>(def.Name, shopPanel, def.Name);
			var price = Kit.Ctl<dfButton>(def.Name + "Price", item);
			var rate = Kit.Ctl<dfSlider>(def.Name + "Rate", item);
			var ammo = Kit.Ctl<dfSlider>(def.Name + "Ammo", item);
			var power = Kit.Ctl<dfSlider>(def.Name + "Power", item);
			if (def.Type == GunType.Grenade)
			{
				var bomb = item.gameObject.AddComponent<Bomb>();
				bomb.cena = price; bomb.firerate = rate; bomb.metci = ammo; bomb.snaga = power;
				Kit.Bind(shop, bomb, "onActivatedBomb", "WeaponActivated");
			}
			else
			{
				var gun = item.gameObject.AddComponent<Gun>();
				gun.cena = price; gun.firerate = rate; gun.metci = ammo; gun.snaga = power;
				Kit.Bind(shop, gun, "onActivatedGun", "WeaponActivated");
			}
		}
		Button("btnHealth", shopPanel, "Full health", shop, "BuyMaxHealth");
		Button("btnAmmo", shopPanel, "Full ammo", shop, "FullAmmoForAllWeapons");
		var scroller = Kit.Ctl<dfPanel>("pnlScroller", shopPanel).gameObject.AddComponent<ScrollerGuns>();
		// The scroller starts disabled. Its coverflow sits on the same object and reports
		// SelectedIndexChanged to WeaponSelected.
		scroller.enabled = false;
		scroller.cover = scroller.gameObject.AddComponent<dfCoverflow>();
		Kit.Bind(scroller.cover, scroller, "WeaponSelected", "SelectedIndexChanged");
		scroller.labelGunName = Kit.Ctl<dfLabel>("lblGunAmmo", shopPanel, "");
		// Shop and GameManager hold the same scroller.
		shop.scrolerGuns = gm.acrollerGuns = scroller;
		Button("btnNextGun", shopPanel, ">", scroller, "WeaponIndexPlus");
		Button("btnPrevGun", shopPanel, "<", scroller, "WeaponIndexMinus");
		var gunInfo = Kit.Ctl<dfLabel>("lblGunInfo", shopPanel, "").gameObject.AddComponent<GunsItemInfo>();
		gunInfo.scroller = scroller.cover;
		// WeaponActivated also calls GunsItemInfo.Start, so the gun info refreshes on each
		// activation.
		Kit.Bind(shop, gunInfo, "Start", "WeaponActivated");
		Button("btnCloseShop", shopPanel, "Close", gm, "ShopHide");

		// The confirm dialog is see-through until its "Show" tween plays.
		var confirmPanel = Kit.Ctl<dfPanel>("pnlConfirm", options);
		// The panel is set fully transparent here, rather than hidden with IsVisible, so the
		// "Show" tween can fade it in from 0.
		confirmPanel.Opacity = 0;
		Fade(confirmPanel, "Show", 0, 1);
		var confirm = confirmPanel.gameObject.AddComponent<ConfirmDialogShop>();
		confirm.panelShop = shopPanel;
		confirm.label = Kit.Ctl<dfLabel>("lblConfirm", confirmPanel, "");
		var yes = Kit.Ctl<dfButton>("btnYes", confirmPanel, "Yes").gameObject.AddComponent<ModalDialogShop>();
		// Only the Yes answer sets yes; No keeps the default.
		yes.yes = true;
		yes.confirm = confirm;
		var no = Kit.Ctl<dfButton>("btnNo", confirmPanel, "No");
		no.gameObject.AddComponent<ModalDialogShop>().confirm = confirm;
		// Either answer fades the dialog out and gives the shop back.
		var hide = Fade(confirmPanel, "Hide", 1, 0);
		// The Yes answer's dfButton is fetched with GetComponent because yes holds the
		// ModalDialogShop. Both buttons bind on the default Click event.
		foreach (var answer in new[] { yes.GetComponent<dfButton>(), no })
		{
			Kit.Bind(answer, hide, "Play");
			// The second binding on each answer calls Enable on the shop panel.
			Kit.Bind(answer, shopPanel, "Enable");
		}

		// Templates the code clones: team rows, deathmatch rows and block-colour buttons.
		var templates = Kit.Obj("Templates", gui.transform);
		gm.playerInTeam = Kit.Ctl<dfPanel>("playerInTeam", templates.transform);
		var row = gm.playerInTeam.gameObject.AddComponent<Drag_PlayerLabel>();
		row._label = Kit.Ctl<dfLabel>("lblPName", gm.playerInTeam, "");
		gm.lblPName = row._label.gameObject;
		gm.lblPNameDM = Kit.Ctl<dfLabel>("lblPNameDM", templates.transform).gameObject;
		var colour = Kit.Ctl<dfButton>("btnCubeColor", templates.transform);
		colour.gameObject.AddComponent<SelectCubeColor>();
		Kit.Ctl<dfSprite>("sprColor", colour);
		gm.btnCubeColor = colour.gameObject;
		// Only the holder is deactivated. Each template keeps its own active flag, so the
		// templates never show here but can still be cloned.
		templates.SetActive(false);

		// Opened first, as GUIMain's scene, the arena holds the ServerCore that the lobby otherwise
		// brings along, without ServerControl: GUIMain's own buttons host or connect.
		if (guiMain)
		{
			var core = Kit.Obj("ServerCore", null, "ServerCore");
			core.AddComponent<PlayerDatabase>();
			// CommunicationWindow is added disabled here, while the lobby's copy is enabled.
			core.AddComponent<CommunicationWindow>().enabled = false;
			core.AddComponent<NetworkView>();
		}
	}

	static Material Mat(string name) { return Resources.Load(name, typeof(Material)) as Material; }

	/// <summary>
	/// Returns the parent transform. Its three children are named name0 to name2 and sit 5 apart in
	/// x, starting at 4, all at height 2.3.
	/// </summary>
	static Transform Points(string name, float z)
	{
		var parent = Kit.Obj(name).transform;
		for (int i = 0; i < 3; i++) Kit.Obj(name + i, new Vector3(4 + 5 * i, 2.3f, z), parent);
		return parent;
	}

	/// <summary>
	/// The object's position is the centre of its trigger box, so size is the full extent around
	/// that point.
	/// </summary>
	static GameObject Zone(string name, Vector3 at, Vector3 size)
	{
		var go = Kit.Obj(name, at);
		var box = go.AddComponent<Collider>();
		box.isTrigger = true;
		box.size = size;
		return go;
	}

	static dfScrollPanel List(string name, dfControl parent)
	{
		var list = Kit.Ctl<dfScrollPanel>(name, parent);
		list.Size = new Vector2(200, 300);
		return list;
	}

	/// <summary>
	/// Creates a labelled button and binds its Click event to the named method on target. The
	/// button is returned so callers can keep it.
	/// </summary>
	static dfButton Button(string name, Component parent, string text, Component target, string method)
	{
		var b = Kit.Ctl<dfButton>(name, parent, text);
		Kit.Bind(b, target, method);
		return b;
	}

	/// <summary>
	/// Adds a 2-second opacity tween named name to the control's own object. Several can sit on one
	/// control, such as the dead-man panel and the confirm panel.
	/// </summary>
	static dfTweenFloat Fade(dfControl control, string name, float from, float to)
	{
		var t = control.gameObject.AddComponent<dfTweenFloat>();
		t.TweenName = name;
		t.Target = new dfComponentMemberInfo { Component = control, MemberName = "Opacity" };
		t.StartValue = from;
		t.EndValue = to;
		t.Length = 2;
		return t;
	}
}
