// The host's part: the prefabs the game loads by path, as their prefab files hold them.
using UnityEngine;

public static class Prefabs
{
	public static void Register()
	{
		Host.RegisterPrefab("Multiplayer/Player", Player);
		Host.RegisterPrefab("Weapons/Frag_Grenade", () => Egg("Frag_Grenade"));
		Host.RegisterPrefab("Weapons/Frag_GrenadeLarge", () => Egg("Frag_GrenadeLarge"));
		Host.RegisterPrefab("Multiplayer/BreakEffect", BreakEffect);
	}

	// The root sits 0.2 above the feet (groundGroundPos), so FPSInputControl's step-up (root to
	// feet + 1.2) lifts the feet by one cube. It moves the player itself, with its own fall, so the
	// body has no gravity.
	static GameObject Player()
	{
		var p = Kit.Obj("Player", null, "Player");
		var box = p.AddComponent<Collider>();
		box.center = new Vector3(0, 0.7f, 0);
		box.size = new Vector3(0.6f, 1.8f, 0.6f);
		p.AddComponent<Rigidbody>().useGravity = false;
		p.AddComponent<AudioSource>();
		p.AddComponent<NetworkView>();
		p.AddComponent<HealthAndDamage>();
		var anim = p.AddComponent<AnimationController>();
		p.AddComponent<WeaponAudio>();
		var fps = p.AddComponent<FPSInputControl>();
		p.AddComponent<MovementUpdate>();
		p.AddComponent<CharacterMotorCS>();
		p.AddComponent<RadarMarker>();
		p.AddComponent<CameraControl>();

		anim.avatar = Kit.Obj("Avatar", new Vector3(0, -0.2f, 0), p.transform);
		anim.avatar.AddComponent<Animation>();
		Kit.Obj("avatar", new Vector3(0, -0.2f, 0), anim.avatar.transform).AddComponent<SkinnedMeshRenderer>();
		anim.weaponPos = Kit.Obj("WeaponPos", new Vector3(0.3f, 1.1f, 0.3f), anim.avatar.transform);

		var cam = Kit.Obj("Main Camera", new Vector3(0, 1.4f, 0), p.transform, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.AddComponent<NetworkView>();
		var audio = cam.AddComponent<CameraAudio>();
		audio.backgroundAudioSource = cam.AddComponent<AudioSource>();
		audio.audioSourceWalking = cam.AddComponent<AudioSource>();
		anim.cameraFPS = Kit.Obj("Camera_FPS", new Vector3(0, 1.4f, 0), cam.transform).AddComponent<Camera>();
		anim.avatarFPS = Kit.Obj("AvatarFPS", new Vector3(0, 1.4f, 0), cam.transform);
		anim.avatarFPS.AddComponent<Animation>();
		Kit.Obj("Avatar_FPS", new Vector3(0, 1.4f, 0), anim.avatarFPS.transform).AddComponent<SkinnedMeshRenderer>();
		anim.weaponPosFPS = Kit.Obj("WeaponPosFPS", new Vector3(0.3f, 1.1f, 0.6f), anim.avatarFPS.transform);

		fps.groundGroundPos = Kit.Obj("groundGroundPos", new Vector3(0, -0.2f, 0), p.transform).transform;
		fps.top = Kit.Obj("top", new Vector3(0, 1.6f, 0), p.transform).transform;

		var bar = Kit.Obj("HealthBar", new Vector3(0, 2f, 0), p.transform);
		bar.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-0.5f, 0, 0), new Vector3(0.5f, 0, 0), new Vector3(-0.5f, 0.1f, 0), new Vector3(0.5f, 0.1f, 0) } };
		bar.AddComponent<MeshRenderer>();
		bar.AddComponent<HealthBarTexture>();
		return p;
	}

	// WeaponBehaviour adds the egg's Rigidbody (and its cell finder) itself on the first launch.
	static GameObject Egg(string name)
	{
		var g = Kit.Obj(name);
		g.AddComponent<WeaponBehaviour>();
		g.AddComponent<AudioSource>();
		Kit.Add<EggRotaation>("Egg", g.transform);
		return g;
	}

	static GameObject BreakEffect()
	{
		var e = Kit.Obj("BreakEffect");
		Kit.Add<ParticleSystem>("spiral", e.transform);
		Kit.Add<ParticleSystem>("opiljci", e.transform);
		return e;
	}
}
