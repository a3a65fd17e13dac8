// The game scene ("Waves"): the camera, the frame loop and flow objects, the main game with its tuning, the entity
// managers and their prefabs, Johnny's boat with the guy, paddle, laser and colliders, the sea, the sky and time of
// day, the mermaid, the shark; its interface (UIGame) is made by GameUI.
using UnityEngine;

/// <summary>
/// Create is the only public member; Game.RegisterScenes hands it to Player for "Waves", and every
/// private method below is a step that Create calls once, in the order it lists them.
/// </summary>
public static class WavesScene
{
	/// <summary>
	/// Layer numbers taken from CollisionHelper's layer enum, so the collision matrix built in
	/// Create, the colliders' GameObject.layer values and each CollisionHelper's _collisionLayer
	/// all use the same numbers.
	/// </summary>
	const int Enemy = (int)CollisionHelper.CollisionLayer.layer_enemy;
	const int Attack = (int)CollisionHelper.CollisionLayer.layer_attack;
	const int GuyLayer = (int)CollisionHelper.CollisionLayer.layer_guy;
	const int BoatLayer = (int)CollisionHelper.CollisionLayer.layer_boat;
	const int Collectible = (int)CollisionHelper.CollisionLayer.layer_collectible;
	const int Projectile = (int)CollisionHelper.CollisionLayer.layer_projectile;
	const int LaserLayer = (int)CollisionHelper.CollisionLayer.layer_laser;

	/// <summary>
	/// The side that gets hit or picked up: enemies and collectibles.
	/// </summary>
	static bool Target(int layer)
	{
		return layer == Enemy || layer == Collectible;
	}

	/// <summary>
	/// The player's side: paddle, guy body, boat, laser, and Projectile, which is the layer of the
	/// guy's head collider.
	/// </summary>
	static bool Player(int layer)
	{
		return layer == Attack || layer == GuyLayer || layer == BoatLayer || layer == Projectile || layer == LaserLayer;
	}

	public static void Create()
	{
		// The project's physics settings: pixel-sized world, and only the player's layers meet enemies and pickups.
		Physics.gravity = new Vector3(0.0f, -2500.0f, 0.0f);
		// Every ordered pair of the 32 layers is visited, so each pair is set twice, and the test
		// is symmetric, so both visits agree. Example: (Enemy, Attack) gives Target(a) &&
		// Player(b), which is true, so the pair is not ignored. (Enemy, Collectible) and (Attack,
		// GuyLayer) are ignored, as are layers in neither set.
		for (int a = 0; a < 32; a++)
		{
			for (int b = 0; b < 32; b++)
			{
				Physics.IgnoreLayerCollision(a, b, !((Target(a) && Player(b)) || (Target(b) && Player(a))));
			}
		}

		// Build.MainCamera turns the camera 180° about y, so from z 400 it looks back toward z 0,
		// where the boat and the sea are built.
		GameObject camera = Build.MainCamera(-140.0f, 120.0f, 400.0f);
		camera.Add<CameraLogic>(c => { c.shakeFactor = 10.0f; c.shakeFalloff = 3.0f; c.zoomSpeed = 0.05f; });
		camera.Add<ScreenFlash>(f => f.fadeOutTextures = new Texture[] { new Texture2D(256, 256) { name = "shark_teeth" }, new Texture2D(256, 256) { name = "damage" }, new Texture2D(256, 256) { name = "shock" } });

		Build.Root("GameUpdateManager").Add<GameUpdateManager>();
		Build.Root("GameEngine").Add<GameEngine>();
		Build.Root("GameManager").Add<GameManager>(g => { g.heartSendCoinCount = 100.0f; g.mermaidSendKillCount = 25.0f; });
		Build.Root("InputManager").Add<InputManager>();

		// Made once and passed to both GameTuning, through WavesTuning.Fill, and the PopCanManager
		// below.
		CoinVO normalCoin = WavesTuning.NormalCoin();
		// The path builds the MasterGame root and its MainGame child and returns the child, so
		// GameTuning becomes a grandchild of MasterGame.
		GameObject mainGame = Build.Root("MasterGame/MainGame");
		mainGame.Add<MainGame>();
		WavesTuning.Fill(Build.Node(mainGame, "GameTuning").Add<GameTuning>(), normalCoin);

		Managers(normalCoin);
		Build.Root("StickyManager").Add<StickyManager>(s => s.stickyIcons = StickyIconsPrefab());
		Sparks();
		FloatingHeart();
		Boat();
		WaterScene.GameWater();
		Sky();
		Mermaid();
		Shark();
		Days();
		TimeOfDay();
		GameUI.Create();
	}

	// A collider that reports its overlaps to the entity at target.
	static void Hitbox(GameObject parent, string name, GameObject target, int layer, float width, float height)
	{
		// Build.Box defaults to a depth of 10; these hitboxes are 200 deep along z.
		GameObject box = Build.Node(parent, name);
		box.layer = layer;
		Build.Box(box, width, height, 200.0f);
		// Set returns the component, so the calls chain. The layer enum is a cast of the same int
		// given to box.layer, so the collider's layer and its CollisionHelper cannot disagree.
		box.Add<CollisionHelper>().Set("target", target).Set("_collisionLayer", (CollisionHelper.CollisionLayer)layer);
	}

	// A collider of the player's side (paddle, body, boat, head, laser) on its layer.
	static GameObject PlayerBox(GameObject parent, string name, int layer, float x, float y, float width, float height)
	{
		// The layer is set after Node, which copies the parent's layer to a new node, so this
		// overrides the inherited one.
		GameObject box = Build.Node(parent, name).At(x, y, 0.0f);
		box.layer = layer;
		Build.Box(box, width, height, 200.0f);
		return box;
	}

	/// <summary>
	/// A prefab asset with a gravity-free Rigidbody on its root. Seagull and PopCan are built
	/// without this helper: the seagull's Rigidbody sits on a child, and the coin has none.
	/// </summary>
	static GameObject EntityPrefab(string name, bool hittable)
	{
		GameObject prefab = Build.Prefab(name);
		if (hittable)
		{
			prefab.tag = "Hittable";
		}
		prefab.Add<Rigidbody>(r => r.useGravity = false);
		return prefab;
	}

	static void Managers(CoinVO normalCoin)
	{
		// The jellyfish is not tagged Hittable, unlike the piranha and the pufferfish.
		GameObject jelly = EntityPrefab("JellyfishNGUI", false);
		Build.Anim(Build.Node(jelly, "JellyfishAnims/jellyfish_swim"), 48, 90.0f, 110.0f);
		Hitbox(jelly, "Hitbox", jelly, Enemy, 80.0f, 120.0f);
		jelly.Add<Jellyfish>();
		Manager<JellyfishManager>("JellyfishManager", jelly.GetComponent<Jellyfish>());

		GameObject piranha = EntityPrefab("PiranhaNGUI", true);
		GameObject piranhaAnims = Build.Node(piranha, "PiranhaAnims");
		Build.Anim(Build.Node(piranhaAnims, "piranha_swim"), 12, 110.0f, 70.0f, true);
		Build.Anim(Build.Node(piranhaAnims, "piranha_attack"), 8, 110.0f, 70.0f);
		Build.Anim(Build.Node(piranhaAnims, "piranha_pre_attack"), 8, 110.0f, 70.0f, true);
		Build.Node(piranhaAnims, "WaterTrail").Add<TrailRenderer>();
		Hitbox(piranhaAnims, "Hitbox", piranha, Enemy, 100.0f, 70.0f);
		piranha.Add<Piranha>().Set("baseTrailWidths", new Vector2(20.0f, 5.0f));
		Manager<PiranhaManager>("PiranhaManager", piranha.GetComponent<Piranha>());

		GameObject puffer = EntityPrefab("PufferfishNGUI", true);
		GameObject pufferAnims = Build.Node(puffer, "PufferfishAnims");
		Build.Anim(Build.Node(pufferAnims, "puffer_swim"), 12, 90.0f, 90.0f, true);
		Build.Anim(Build.Node(pufferAnims, "puffer_puff"), 8, 120.0f, 120.0f);
		Hitbox(pufferAnims, "Hitbox", puffer, Enemy, 100.0f, 100.0f);
		puffer.Add<Pufferfish>();
		Manager<PufferfishManager>("PufferfishManager", puffer.GetComponent<Pufferfish>());

		GameObject gull = Build.Prefab("SeagullNGUI");
		gull.tag = "Hittable";
		GameObject gullAnims = Build.Node(gull, "SeagullAnims");
		// The Rigidbody goes on SeagullAnims rather than the prefab root, so the hitbox under it
		// moves with that body.
		gullAnims.Add<Rigidbody>(r => r.useGravity = false);
		Build.Anim(Build.Node(gullAnims, "SeagullFlapAnim"), 24, 120.0f, 90.0f);
		Build.Anim(Build.Node(gullAnims, "SeagullGlideAnim"), 12, 120.0f, 90.0f);
		Hitbox(gullAnims, "Hitbox", gull, Enemy, 110.0f, 80.0f);
		Build.Anim(Build.Node(gull, "SeagullFeathers"), 12, 100.0f, 100.0f);
		// The poop is a child of the gull with its own Rigidbody. Its hitbox reports to the gull,
		// not to the poop.
		GameObject poop = Build.Node(gull, "Seagull Poop");
		Build.Anim(poop, 8, 30.0f, 30.0f, true);
		poop.Add<Rigidbody>(r => r.useGravity = false);
		Hitbox(poop, "Hitbox", gull, Enemy, 30.0f, 30.0f);
		gull.Add<Seagull>();
		Manager<SeagullManager>("SeagullManager", gull.GetComponent<Seagull>());

		GameObject mine = EntityPrefab("SeaMineNGUI", false);
		Build.Anim(Build.Node(mine, "mineAnim/mine_sprite"), 1, 80.0f, 80.0f);
		Build.Anim(Build.Node(mine, "explosionAnim/explosion_anim"), 8, 200.0f, 200.0f);
		// A sphere of radius 40 instead of a Hitbox box, and only target is set on its
		// CollisionHelper; _collisionLayer is left as the script has it.
		GameObject mineBox = Build.Node(mine, "Hitbox");
		mineBox.layer = Enemy;
		mineBox.Add<SphereCollider>(s => s.radius = 40.0f);
		mineBox.Add<CollisionHelper>().Set("target", mine);
		mine.Add<SeaMineEnemy>();
		Manager<SeaMineEnemyManager>("SeaMineEnemyManager", mine.GetComponent<SeaMineEnemy>());

		// No Rigidbody and no Hittable tag; the coin's hitbox is on the Collectible layer.
		GameObject coin = Build.Prefab("PopCanNGUI");
		Build.Anim(Build.Node(coin, "CoinAnims/coin_heart"), 12, 40.0f, 40.0f, true);
		Hitbox(coin, "Hitbox", coin, Collectible, 50.0f, 50.0f);
		coin.Add<PopCan>();
		Manager<PopCanManager>("PopCanManager", coin.GetComponent<PopCan>(), m =>
		{
			// This lambda runs inside Manager after _entityPrefab and _initialPos are set, so it
			// adds coin-only values on top of the shared ones.
			m.Set("_normalCoin", normalCoin);
			// A kill's coins fly for longer than their 0.75 s collection delay, so they land at the surface near Johnny.
			m.Set("enemySpawnVelocity", new Vector2(-150.0f, 1000.0f));
			m.Set("enemySpawnRange", new Vector2(100.0f, 80.0f));
			// A public field, assigned directly rather than through reflection.
			m.popCanFloatYRange = new CoinYRange { min = 0.0f, max = 20.0f };
		});

		GameObject chest = EntityPrefab("ChestNGUI", false);
		GameObject chestAnim = Build.Node(chest, "chestAnim");
		// The first clip added, so Build.Clip makes chest_rock the Animation's default clip. The
		// clip has a length but no curves.
		Animation rock = chestAnim.Add<Animation>();
		Build.Clip(rock, "chest_rock", 2.0f, WrapMode.Loop);
		Build.Anim(Build.Node(chestAnim, "chest_open"), 8, 150.0f, 120.0f);
		Build.Anim(Build.Node(chestAnim, "chest_closed"), 12, 150.0f, 120.0f, true);
		Build.Anim(Build.Node(chestAnim, "chest_hit"), 2, 150.0f, 120.0f);
		Hitbox(chest, "Hitbox", chest, Enemy, 150.0f, 120.0f);
		chest.Add<Chest>();
		Manager<ChestManager>("ChestManager", chest.GetComponent<Chest>());
	}

	/// <summary>
	/// Each manager is a root of its own that gets the prefab's EntityBase component and the same
	/// starting position of x -12000. The optional set runs last.
	/// </summary>
	static void Manager<T>(string name, EntityBase prefab, System.Action<T> set = null) where T : EntityManagerBase
	{
		T manager = Build.Root(name).Add<T>();
		manager.Set("_entityPrefab", prefab).Set("_initialPos", new Vector3(-12000.0f, 0.0f, 0.0f));
		if (set != null)
		{
			set(manager);
		}
	}

	// The treasure icons that pop over Johnny's head in play.
	static StickyIconManager StickyIconsPrefab()
	{
		GameObject prefab = Build.Prefab("StickyIcons");
		// Thirty icons. Node names are padded to two digits ("StickyIcons07" when i is 7), while
		// sprite names are not ("sticky_icon_7").
		for (int i = 1; i <= 30; i++)
		{
			GameObject icon = Build.Node(prefab, "StickyIcons" + i.ToString("00"));
			Build.Sprite(icon, "sticky_icon_" + i);
			icon.transform.localScale = new Vector3(64.0f, 64.0f, 1.0f);
			icon.Add<StickyIcon>();
		}
		// Added after the 30 children exist. The returned component is what Create stores in
		// StickyManager.stickyIcons.
		return prefab.Add<StickyIconManager>();
	}

	static ParticleSystem Particles(string name)
	{
		GameObject prefab = Build.Prefab(name);
		// With an emission rate of 0, the system emits nothing by itself, so particles appear only
		// when something emits them explicitly.
		return prefab.Add<ParticleSystem>(p => { p.startLifetime = 0.5f; p.emissionRate = 0.0f; });
	}

	static ParticleEmitter Emitter(string name)
	{
		GameObject prefab = Build.Prefab(name);
		// The legacy particle pair: emit is off, and autodestruct removes the object once its
		// particles are gone.
		prefab.Add<ParticleAnimator>(a => a.autodestruct = true);
		return prefab.Add<ParticleEmitter>(e => { e.emit = false; e.maxEnergy = 0.5f; });
	}

	static void Sparks()
	{
		// The six counted prefabs get 5 each. The three boat effects use the legacy Emitter; the
		// rest use ParticleSystem.
		Build.Root("SparkManager").Add<SparkManager>(s =>
		{
			s.sparkParticlesPrefab = Particles("Spark"); s.sparkParticleCount = 5;
			s.playerHitSparkParticlePrefab = Particles("PlayerHitSpark"); s.playerHitSparkParticleCount = 5;
			s.directionalParticlePrefab = Particles("DirectionalSpark"); s.directionalParticleCount = 5;
			s.secondaryParticlePrefab = Particles("SecondarySpark"); s.secondaryParticleCount = 5;
			s.coinCollectParticlePrefab = Particles("CoinCollect"); s.coinCollectParticleCount = 5;
			s.enemyHitSplashParticlePrefab = Particles("EnemySplash"); s.enemyHitSplashParticleCount = 5;
			s.boatSplashParticlePrefab = Emitter("BoatSplash");
			s.boatSpamPaddleParticlePrefab = Emitter("SpamPaddle");
			s.boatPaddleParticlePrefab = Emitter("Paddle");
			s.chestDamageParticlePrefab = Particles("ChestDamage");
			s.chestCoinExplosionParticlePrefab = Particles("CoinExplosion");
			s.superParticleRingPrefab = Particles("SuperRing");
		});
	}

	static void FloatingHeart()
	{
		// A scene root, not a prefab: there is one heart, while coins are instantiated from
		// PopCanNGUI.
		GameObject heart = Build.Root("FloatingHeart");
		Build.Anim(Build.Node(heart, "heart"), 12, 60.0f, 60.0f, true);
		Hitbox(heart, "Hitbox", heart, Collectible, 70.0f, 70.0f);
		heart.Add<FloatingHeart>();
	}

	/// <summary>
	/// Parallel to guyFrames by index: 25 names and 25 frame counts. For example, index 3 is
	/// guy_idle with 24 frames.
	/// </summary>
	static readonly string[] guyAnims =
	{
		"boat_only", "guy_celebrate", "guy_die_normal", "guy_idle", "guy_get_heart", "guy_hurt", "guy_jump_start",
		"guy_jump_land", "guy_laser", "guy_laser_grab", "guy_laser_reload", "guy_laser_toIdle", "guy_poop_hit",
		"guy_poop_idle", "guy_die_shark", "guy_row_normal", "guy_row_fast", "guy_sleep", "guy_get_sticky",
		"guy_turn", "guy_wake_up1", "guy_wake_up2", "guy_attack_low", "guy_attack_high", "guy_zap"
	};

	static readonly int[] guyFrames = { 12, 30, 24, 24, 12, 12, 8, 8, 12, 24, 12, 8, 8, 24, 12, 24, 10, 30, 24, 6, 24, 12, 12, 10, 12 };

	static void Boat()
	{
		GameObject boat = Build.Root("Boat").At(0.0f, -30.0f, 0.0f);
		// Mass 160. The z position and all rotation are frozen, so the boat only moves in the x-y
		// plane and never tips.
		boat.Add<Rigidbody>(r => { r.mass = 160.0f; r.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation; });
		GameObject boatAnim = Build.Node(boat, "BoatAnim");
		// Back and front sit at ±110, the same half-width as the 220-wide collider_boat. The hit
		// points are 10 higher.
		Build.Node(boatAnim, "BoatBack").At(110.0f, 0.0f, 0.0f);
		Build.Node(boatAnim, "BoatFront").At(-110.0f, 0.0f, 0.0f);
		Build.Node(boatAnim, "BoatHitPointLeft").At(110.0f, 10.0f, 0.0f);
		Build.Node(boatAnim, "BoatHitPointRight").At(-110.0f, 10.0f, 0.0f);

		GameObject guy = Build.Node(boatAnim, "Guy").At(0.0f, 30.0f, 0.0f);
		for (int i = 0; i < guyAnims.Length; i++)
		{
			GameObject anim = Build.Node(guy, guyAnims[i]);
			// Only guy_idle, guy_laser and guy_zap loop.
			bool loop = guyAnims[i] == "guy_idle" || guyAnims[i] == "guy_laser" || guyAnims[i] == "guy_zap";
			Build.Anim(anim, guyFrames[i], 200.0f, 200.0f, loop);
			// Each of the 25 animation nodes gets its own body and head colliders, giving 50 boxes
			// under Guy.
			PlayerBox(anim, "collider_body", GuyLayer, 0.0f, -10.0f, 100.0f, 150.0f);
			PlayerBox(anim, "collider_head", Projectile, 0.0f, 50.0f, 80.0f, 40.0f);
		}
		guy.Add<Guy>(g => { g.invincibleHoldTime = 2.0f; g.holdHeartTime = 1.0f; });

		// The capsule below lies along x (direction 0) and is 900 long around x -500, so it spans
		// local x -950 to -50, on the BoatFront side.
		GameObject laser = Build.Node(boatAnim, "Laser").At(-500.0f, 70.0f, 0.0f);
		laser.layer = LaserLayer;
		// playAutomatically is off, and laser_shoot becomes the default clip because it is the
		// first one added.
		Animation shoot = laser.Add<Animation>(a => a.playAutomatically = false);
		Build.Clip(shoot, "laser_shoot", 0.5f, WrapMode.Once);
		laser.Add<CapsuleCollider>(c => { c.radius = 40.0f; c.height = 900.0f; c.direction = 0; });
		laser.Add<LineRenderer>();
		Build.Sprite(Build.Node(laser, "Beam"), "laser_beam");
		Build.Node(laser, "Laser_Beam_Particle").Add<ParticleSystem>(p => { p.playOnAwake = false; p.loop = true; });
		// Three min/max pairs of private fields, each set through reflection.
		laser.Add<Laser>()
			.Set("_minSize", 80.0f).Set("_maxSize", 200.0f)
			.Set("_minXPos", 0.0f).Set("_maxXPos", 100.0f)
			.Set("_minDuration", 2.0f).Set("_maxDuration", 5.0f);

		GameObject attack = Build.Node(boatAnim, "AttackAnims");
		Animation attacks = attack.Add<Animation>(a => a.playAutomatically = false);
		Build.Clip(attacks, "GuyAttackHighAnim", 0.4f, WrapMode.Once);
		Build.Clip(attacks, "GuyAttackLowAnim", 0.5f, WrapMode.Once);
		attack.Add<TrailRenderer>();
		// At (-100, 70) and 140 wide, the paddle box covers local x -170 to -30, in front of the
		// boat.
		PlayerBox(attack, "collider_paddle", Attack, -100.0f, 70.0f, 140.0f, 160.0f);

		GameObject charge = Build.Node(boatAnim, "ChargeAnim");
		Animation chargeAnim = charge.Add<Animation>(a => a.playAutomatically = false);
		Build.Clip(chargeAnim, "LaserChargeAnim", 1.0f, WrapMode.Once);
		Build.Node(charge, "ChargeParticles").Add<ParticleSystem>(p => { p.playOnAwake = false; p.loop = true; });
		PlayerBox(boatAnim, "collider_boat", BoatLayer, 0.0f, -20.0f, 220.0f, 30.0f);

		Build.Node(boat, "Sleep_zzz_Particles").At(0.0f, 180.0f, 0.0f).Add<ParticleSystem>(p => { p.playOnAwake = false; p.loop = true; });

		boatAnim.Add<BoatAnim>(b => b.mainGameVars = new BoatMainGameVars());
		boat.Add<Boat>(b => b.wavePushbackFactor = 1.0f);
	}

	static void Sky()
	{
		GameObject backgrounds = Build.Root("Backgrounds");
		// The super background gets its own material and named texture on the Waves/Super shader.
		Build.Node(backgrounds, "Backgrounds_Super/BackgroundSuper").Add<MeshRenderer>(r => r.sharedMaterial = new Material(Shader.Find("Waves/Super")) { mainTexture = new Texture2D(256, 256) { name = "super_background" } });
		Build.Node(backgrounds, "Super_Background_Particle").Add<ParticleSystem>(p => { p.playOnAwake = false; p.loop = true; });
		foreach (string sky in new[] { "BackgroundDay", "BackgroundGoldenHour", "BackgroundNight" })
		{
			Build.TexturedSprite(Build.Node(backgrounds, "Backgrounds_Static/" + sky), sky);
		}
		Build.TexturedSprite(Build.Node(backgrounds, "Backgrounds_Dynamic/Sun/SunDay/Sprite"), "sun_day");
		Build.TexturedSprite(Build.Node(backgrounds, "Backgrounds_Dynamic/Sun/SunGoldenHour/Sprite"), "sun_golden");
		Build.TexturedSprite(Build.Node(backgrounds, "Backgrounds_Dynamic/Moon/MoonSprite"), "moon");
		// Five stars, Star0 to Star4, all using the "star" sprite.
		for (int i = 0; i < 5; i++)
		{
			Build.TexturedSprite(Build.Node(backgrounds, "Backgrounds_Dynamic/Star Field/Star" + i + "/Sprite"), "star");
		}
		Build.TexturedSprite(Build.Node(backgrounds, "BackgroundBlocker/BackgroundBlocker"), "blocker");
		backgrounds.Add<Backgrounds>();
	}

	static void Mermaid()
	{
		GameObject mermaid = Build.Root("Mermaid");
		// The same position, (5000, -2000), is used for the shark root below.
		GameObject anims = Build.Node(mermaid, "MermaidAnims").At(5000.0f, -2000.0f, 0.0f);
		string[] names = { "Dive", "DiveSticky", "FloatSticky", "SwimSticky", "GiveStickyA", "GiveStickyB", "FloatDiveSticky", "SwimFloatSticky", "Upset" };
		// Parallel to names: the first four clips loop.
		bool[] loops = { true, true, true, true, false, false, false, false, false };
		for (int i = 0; i < names.Length; i++)
		{
			Build.Anim(Build.Node(anims, names[i]), 12, 160.0f, 200.0f, loops[i]);
		}
		GameObject stickies = Build.Node(anims, "StickyAnims");
		Build.Clip(stickies.Add<Animation>(a => a.playAutomatically = false), "cs_sticky_anim", 1.0f, WrapMode.Loop);
		// Thirty stickies, Sticky00 to Sticky29 with sprites "sticky_0" to "sticky_29", all
		// starting disabled. This numbering runs 0–29, unlike the 1–30 of StickyIcons.
		for (int i = 0; i < 30; i++)
		{
			Build.TexturedSprite(Build.Node(stickies, "Sticky" + i.ToString("00")), "sticky_" + i).enabled = false;
		}
		// The hitbox is under MermaidAnims but reports to the Mermaid root.
		Hitbox(anims, "Hitbox", mermaid, Enemy, 160.0f, 200.0f);
		mermaid.Add<Mermaid>().Set("swimRate", 150.0f).Set("driftRate", 0.0f);
	}

	static void Shark()
	{
		GameObject shark = Build.Root("SharkChomp").At(5000.0f, -2000.0f, 0.0f);
		Build.Anim(Build.Node(shark, "SharkAnims/ChompAttack"), 8, 400.0f, 300.0f);
		shark.Add<SharkChomp>(s => s.waterLine = 40.0f);
	}

	static void Days()
	{
		GameObject plank = Build.Root("DaysPlank").At(0.0f, 100.0f, 2.0f);
		foreach (string part in new[] { "Plank_Wave", "Plank_Survive", "Ones", "Tens", "Hundreds" })
		{
			// The three digit sprites all start at "wave_plank.0", and every part starts disabled.
			Build.Sprite(Build.Node(plank, part), part == "Plank_Wave" ? "wave_plank" : part == "Plank_Survive" ? "survive_plank" : "wave_plank.0").enabled = false;
		}
		plank.Add<Days>(d => { d.fadeRate = 2.0f; d.holdTime = 1.0f; d.riseRate = 10.0f; });
	}

	// The time-of-day clip: a day starts with the indicator at 1 (counted), then it grows from 0 to 1 again; the
	// golden hour and then the night come, the sun sets and the moon rises.
	static void TimeOfDay()
	{
		// One day lasts 20 s. The keyframe times below are fractions of it; for example, 0.05 × 20
		// is 1 s.
		const float day = 20.0f;
		GameObject control = Build.Root("TOD_Control");
		foreach (string tint in new[] { "Character_Tint_Ctrl", "Coin_Tint_Ctrl", "Water_Tint_Ctrl", "Blocker_Tint_Ctrl" })
		{
			Build.Node(control, tint);
		}
		Build.Node(control, "TOD_Indiciator");
		Build.Node(control, "Golden_Hour_Opacity_Ctrl");
		Build.Node(control, "Night_Sky_Opacity_Ctrl");
		Build.Node(control, "Sun_Alpha_Ctrl");
		// SetCurve paths are relative to this object, so each name must match a child created
		// above. The clip loops every 20 s.
		AnimationClip clip = Build.Clip(control.Add<Animation>(a => a.playAutomatically = false), "Take 001", day, WrapMode.Loop);
		// The indicator holds at 1 from 0 to 1 s, drops to 0 at 2 s, rises back to 1 at 19 s and
		// holds until 20 s.
		clip.SetCurve("TOD_Indiciator", typeof(Transform), "localScale.x", new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(day * 0.05f, 1.0f), new Keyframe(day * 0.1f, 0.0f), new Keyframe(day * 0.95f, 1.0f), new Keyframe(day, 1.0f)));
		// Holds at 1 until 10 s, reaches 0 at 13 s and is back to 1 at 16 s, where it holds, since
		// this is the last key.
		clip.SetCurve("Golden_Hour_Opacity_Ctrl", typeof(Transform), "localScale.x", new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(day * 0.5f, 1.0f), new Keyframe(day * 0.65f, 0.0f), new Keyframe(day * 0.8f, 1.0f)));
		// Holds at 1 until 14 s, reaches 0 at 17 s and returns to 1 at 20 s.
		clip.SetCurve("Night_Sky_Opacity_Ctrl", typeof(Transform), "localScale.x", new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(day * 0.7f, 1.0f), new Keyframe(day * 0.85f, 0.0f), new Keyframe(day, 1.0f)));
		// Holds at 1 until 14 s, reaches 0 at 16 s and returns to 1 at 20 s.
		clip.SetCurve("Sun_Alpha_Ctrl", typeof(Transform), "localScale.x", new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(day * 0.7f, 1.0f), new Keyframe(day * 0.8f, 0.0f), new Keyframe(day, 1.0f)));
		foreach (string tint in new[] { "Character_Tint_Ctrl", "Coin_Tint_Ctrl", "Water_Tint_Ctrl", "Blocker_Tint_Ctrl" })
		{
			foreach (string axis in new[] { "x", "y", "z" })
			{
				// All three scale axes of each tint node follow the same curve: 1 until 14 s, 0.5
				// at 17 s, and 1 again at 20 s.
				clip.SetCurve(tint, typeof(Transform), "localScale." + axis, new AnimationCurve(new Keyframe(0.0f, 1.0f), new Keyframe(day * 0.7f, 1.0f), new Keyframe(day * 0.85f, 0.5f), new Keyframe(day, 1.0f)));
			}
		}

		GameObject sunMoon = Build.Root("TOD_sun_moon");
		Build.Node(sunMoon, "sun_animation_control");
		Build.Node(sunMoon, "moon_animation_control");
		// This is a second 20 s looping "Take 001", on its own Animation, with the same length as
		// the control clip.
		AnimationClip sky = Build.Clip(sunMoon.Add<Animation>(a => a.playAutomatically = false), "Take 001", day, WrapMode.Loop);
		// The sun rises from 0 to 200 at 8 s, falls to -100 at 16 s and is back at 0 at 20 s.
		sky.SetCurve("sun_animation_control", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0.0f, 0.0f), new Keyframe(day * 0.4f, 200.0f), new Keyframe(day * 0.8f, -100.0f), new Keyframe(day, 0.0f)));
		// The moon stays at -100 until 15 s, rises to 150 at 18 s and is back at -100 at 20 s.
		sky.SetCurve("moon_animation_control", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0.0f, -100.0f), new Keyframe(day * 0.75f, -100.0f), new Keyframe(day * 0.9f, 150.0f), new Keyframe(day, -100.0f)));
	}
}
