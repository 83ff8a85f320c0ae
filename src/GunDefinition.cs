/*
 * Holds a static, shared table of gun definitions and the rules that rewrite their stats. Entries
 * in AllGuns are changed in place, so FindByName returns the same object that UpgradeByName,
 * ActivateByName and the ammo helpers modify, and every caller sees those changes. UpgradeByName
 * and DefaultStats carry parallel per-level tables for the thirteen non-grenade guns at levels 0
 * to 2. UpgradeByName applies a requested level and records it in GunLevel, while DefaultStats
 * reapplies the stats of each gun's current GunLevel. The ammo helpers rewrite BulletsNow and
 * BulletsMax from BulletsInClip, and the two selectors return owned guns sorted by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The values run from 1 to 8 without repeats. Shotgun to Launcher take 2 to 5 by counting on from
/// Pistol, and the last three are set out of declaration order, so cast values do not follow the
/// listed order.
/// </summary>
public enum GunType
{
    Pistol = 1,
    Shotgun,
    Automat,
    Rifle,
    Launcher,
    GrenadeLauncher = 8,
    Fire = 7,
    Grenade = 6
};

public class GunDefinition {
    /// <summary>
    /// Must match the shop entry's GameObject name and its PlayerPrefs key, because every lookup
    /// compares it exactly.
    /// </summary>
    public string Name;//Ime pistolja
    /// <summary>
    /// Price shown in the shop: the buy price at level 0, then the next upgrade price; the level-2
    /// tables leave it unchanged.
    /// </summary>
    public int Cost;//Cena
    /// <summary>
    /// True once the gun is owned; FullAmmo and both selectors consider only guns where this is
    /// set.
    /// </summary>
    public bool Activate;
    public int RechargeNumber;
    public GunType Type;
    public string Description;
    /// <summary>
    /// Upgrade level, 0 to 2 in the tables below. Only UpgradeByName writes it, and DefaultStats
    /// reads it to pick the stats.
    /// </summary>
    public int GunLevel = 0;
    /// <summary>
    /// Base size from which the ammo helpers and level tables derive BulletsNow and BulletsMax.
    /// </summary>
    public int BulletsInClip;
    /// <summary>
    /// AddClipToAll grows this by one clip on each call.
    /// </summary>
    public int BulletsMax;
    public int BulletsNow;
    /// <summary>
    /// Gun shows 1 minus this as its fire-rate bar, so 0.98 shows as about 0.02.
    /// </summary>
    public float Pause;
    /// <summary>
    /// Gun divides this by 100 for its bar, so SniperStrong's 110 gives 1.1.
    /// </summary>
    public int Damage;

    /// <summary>
    /// Only Frag_Grenade and SmokeGrenade start active, and every other entry waits for
    /// ActivateByName. The three grenades have no level tables below, so the upgrade and reset
    /// methods leave them unchanged.
    /// </summary>
    public static GunDefinition[] AllGuns = new GunDefinition[]
    {
        new GunDefinition{Name = "Flashbang", Cost = 7, Type = GunType.Grenade, BulletsInClip = 500, BulletsMax = 5000, BulletsNow = 3000, Pause = 0.7f, Damage = 10 },
        new GunDefinition{Name = "Frag_Grenade", Cost = 13, Activate = true, Type = GunType.Grenade, BulletsInClip = 500, BulletsMax = 5000, BulletsNow = 3, Pause = 0.7f, Damage = 40 },
		new GunDefinition{Name = "SmokeGrenade", Cost = 7, Activate = true, Type = GunType.Grenade, BulletsInClip = 300, BulletsMax = 5000, BulletsNow = 300, Pause = 0.7f, Damage = 17 },
        new GunDefinition{Name = "AK47", Cost = 52, Type = GunType.Automat, BulletsInClip = 30, BulletsMax = 30, BulletsNow = 30, Pause = 0.1f, Damage = 20 },
		new GunDefinition{Name = "AK47_spec", Cost = 65, Type = GunType.Automat, BulletsInClip = 40, BulletsMax = 40, BulletsNow = 40, Pause = 0.1f, Damage = 25 },
		new GunDefinition{Name = "DesertEagleGold", Cost = 46, Type = GunType.Pistol, BulletsInClip = 6, BulletsMax = 6, BulletsNow = 6, Pause = 0.9f, Damage = 27 },
		new GunDefinition{Name = "DesertEagleRegular", Cost = 33, Type = GunType.Pistol, BulletsInClip = 6, BulletsMax = 6, BulletsNow = 6, Pause = 0.9f, Damage = 20 },
		new GunDefinition{Name = "Glock", Cost = 38, Type = GunType.Pistol, BulletsInClip = 6, BulletsMax = 12, BulletsNow = 6, Pause = 0.3f, Damage = 15 },
		new GunDefinition{Name = "Grenade_Launcher", Cost = 135, Type = GunType.GrenadeLauncher, BulletsInClip = 10, BulletsMax = 10, BulletsNow = 10, Pause = 0.8f, Damage = 22 },
		new GunDefinition{Name = "Hellfire", Cost = 156, Type = GunType.Fire, BulletsInClip = 100, BulletsMax = 100, BulletsNow = 100, Pause = 0.1f, Damage = 8 },
		new GunDefinition{Name = "M16_spec", Cost = 52, Type = GunType.Automat, BulletsInClip = 30, BulletsMax = 30, BulletsNow = 30, Pause = 0.1f, Damage = 17 },
		new GunDefinition{Name = "Rocket_Launcher_BMFG", Cost = 160, Type = GunType.Launcher, BulletsInClip = 1, BulletsMax = 1, BulletsNow = 1, Pause = 0.98f, Damage = 100 },
		new GunDefinition{Name = "Shotgun", Cost = 52, Type = GunType.Shotgun, BulletsMax = 6, BulletsInClip = 6, BulletsNow = 6, Pause = 0.5f, Damage = 6 },
		new GunDefinition{Name = "SniperStrong", Cost = 140, Type = GunType.Rifle, BulletsInClip = 1, BulletsMax = 10, BulletsNow = 1, Pause = 0.1f, Damage = 110 },
		new GunDefinition{Name = "SniperWeak", Cost = 70, Type = GunType.Rifle, BulletsInClip = 10, BulletsMax = 10, BulletsNow = 10, Pause = 0.5f, Damage = 33 },
        new GunDefinition{Name = "SPAS", Cost = 70, Type = GunType.Shotgun, BulletsInClip = 5, BulletsMax = 5, BulletsNow = 5, Pause = 0.4f, Damage = 7 },
    };

    /// <summary>
    /// Uses an exact, case-sensitive match and returns null when no entry has that name, so callers
    /// that dereference the result need a name from the table.
    /// </summary>
    internal static GunDefinition FindByName(string Name)
    {
        return AllGuns.FirstOrDefault(g => g.Name == Name);
    }

    /// <summary>
    /// Unknown names are ignored. Nothing in this class clears the flag once it is set.
    /// </summary>
    internal static void ActivateByName(string Name)
    {
        GunDefinition gun = AllGuns.FirstOrDefault(g => g.Name == Name);

        if (gun != null)
            gun.Activate = true;
    }

    /// <summary>
    /// Refills only owned guns, giving each one clip in BulletsNow and two clips in BulletsMax; for
    /// example, a Glock with a 6-round clip ends at 6 and 12. Inactive guns keep their values.
    /// </summary>
    internal static void FullAmmo()
    {
        GunDefinition[] activeGuns = AllGuns.Where(g => g.Activate == true).ToArray();

        for (int i = 0; i < activeGuns.Length; i++)
        {
            activeGuns[i].BulletsNow = activeGuns[i].BulletsInClip;
            activeGuns[i].BulletsMax = activeGuns[i].BulletsInClip + activeGuns[i].BulletsInClip;
        }
    }

    //unfortunately I could not found better way

    public static void DefaultStats()
    {
        // Rewrites each listed gun's stats for the level already in its GunLevel and leaves
        // GunLevel and Activate as they are. Level 2 never sets Cost, so Cost keeps its current
        // value. Levels outside 0 to 2 skip the inner table but still reset the ammo to one clip,
        // except for Glock.
        foreach (GunDefinition gun in AllGuns)
        {
            // Every case except Glock ends by setting BulletsMax and BulletsNow to the clip size,
            // so this call also refills those guns.
            switch (gun.Name)
            {
                // AK47 has clips of 30, 33 and 35 and damage of 20, 26 and 34 for levels 0 to 2.
                // The level-1 Cost of 26 is the price the shop shows for level 2.
                case "AK47":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 52;
                            gun.BulletsInClip = 30;
                            gun.Damage = 20;
                            break;
                        case 1:
                            gun.Cost = 26;
                            gun.Damage = 26;
                            gun.BulletsInClip = 33;
                            break;
                        case 2:
                            gun.Damage = 34;
                            gun.BulletsInClip = 35;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // AK47_spec keeps a 40-round clip at every level; only damage (25, 33, 42) and
                // cost (65, 33) change.
                case "AK47_spec":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 65;
                            gun.Damage = 25;
                            gun.BulletsInClip = 40;
                            break;
                        case 1:
                            gun.Cost = 33;
                            gun.Damage = 33;
                            gun.BulletsInClip = 40;
                            break;
                        case 2:
                            gun.Damage = 42;
                            gun.BulletsInClip = 40;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
				// DesertEagleRegular has costs of 33 and 17, damage of 20, 26 and 34, and clips of
				// 6, 7 and 8.
				case "DesertEagleRegular":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 33;
                            gun.Damage = 20;
                            gun.BulletsInClip = 6;
                            break;
                        case 1:
                            gun.Cost = 17;
                            gun.Damage = 26;
                            gun.BulletsInClip = 7;
                            break;
                        case 2:
                            gun.Damage = 34;
                            gun.BulletsInClip = 8;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
				// Level 0 here sets a 7-round clip, while the AllGuns entry starts at 6. Damage
				// goes 27, 35, 46 and clips go 7, 8, 9.
				case "DesertEagleGold":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 46;
                            gun.Damage = 27;
                            gun.BulletsInClip = 7;
                            break;
                        case 1:
                            gun.Cost = 23;
                            gun.Damage = 35;
                            gun.BulletsInClip = 8;
                            break;
                        case 2:
                            gun.Damage = 46;
                            gun.BulletsInClip = 9;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // Glock is the only case that sets BulletsMax itself, keeping it at two clips: 12,
                // 14 and 16 for clips of 6, 7 and 8, with BulletsNow at one clip.
                case "Glock":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 38;
                            gun.BulletsMax = 12;
                            gun.BulletsNow = 6;
                            gun.Damage = 15;
                            gun.BulletsInClip = 6;
                            break;
                        case 1:
                            gun.Cost = 38;
                            gun.Damage = 20;
                            gun.BulletsInClip = 7;
                            gun.BulletsMax = 14;
                            gun.BulletsNow = 7;
                            break;
                        case 2:
                            gun.Damage = 26;
                            gun.BulletsInClip = 8;
                            gun.BulletsMax = 16;
                            gun.BulletsNow = 8;
                            break;
                        default:
                            break;
                    }
                    break;
                // Level 0 sets BulletsMax and BulletsNow to 10 directly before the shared tail
                // resets them to the clip, which is also 10.
                case "Grenade_Launcher":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 135;
                            gun.BulletsMax = 10;
                            gun.BulletsNow = 10;
                            gun.Damage = 22;
                            gun.BulletsInClip = 10;
                            break;
                        case 1:
                            gun.Cost = 34;
                            gun.Damage = 29;
                            gun.BulletsInClip = 11;
                            break;
                        case 2:
                            gun.Damage = 37;
                            gun.BulletsInClip = 12;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
				// Hellfire's clip grows 100, 150, 200 and its damage 8, 10, 14.
				case "Hellfire":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 156;
                            gun.Damage = 8;
                            gun.BulletsInClip = 100;
                            break;
                        case 1:
                            gun.Cost = 39;
                            gun.Damage = 10;
                            gun.BulletsInClip = 150;
                            break;
                        case 2:
                            gun.Damage = 14;
                            gun.BulletsInClip = 200;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // M16_spec has costs of 52 and 26, damage of 17, 22 and 29, and clips of 30, 33
                // and 35.
                case "M16_spec":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 52;
                            gun.Damage = 17;
                            gun.BulletsInClip = 30;
                            break;
                        case 1:
                            gun.Cost = 26;
                            gun.Damage = 22;
                            gun.BulletsInClip = 33;
                            break;
                        case 2:
                            gun.Damage = 29;
                            gun.BulletsInClip = 35;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // Rocket_Launcher_BMFG keeps one round at every level. Only level 0 sets a Cost
                // (160), and level 2 leaves Damage at whatever level 1 set (100).
                case "Rocket_Launcher_BMFG":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 160;
                            gun.Damage = 100;
                            gun.BulletsInClip = 1;
                            break;
                        case 1:
                            gun.Damage = 100;
                            gun.BulletsInClip = 1;
                            break;
                        case 2:
                            gun.BulletsInClip = 1;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // Shotgun has costs of 52 and 26, damage of 6, 8 and 10, and clips of 6, 7 and 8.
                case "Shotgun":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 52;
                            gun.Damage = 6;
                            gun.BulletsInClip = 6;
                            break;
                        case 1:
                            gun.Cost = 26;
                            gun.Damage = 8;
                            gun.BulletsInClip = 7;
                            break;
                        case 2:
                            gun.Damage = 10;
                            gun.BulletsInClip = 8;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // Damage holds at 110 while the clip grows 5, 6, 7, so level 0 replaces the table
                // entry's clip of 1 with 5. Only level 0 sets Cost.
                case "SniperStrong":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 140;
                            gun.Damage = 110;
                            gun.BulletsInClip = 5;
                            break;
                        case 1:
                            gun.Damage = 110;
                            gun.BulletsInClip = 6;
                            break;
                        case 2:
                            gun.BulletsInClip = 7;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // SniperWeak has costs of 70 and 30, damage of 33, 43 and 56, and clips of 10, 11
                // and 12.
                case "SniperWeak":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 70;
                            gun.Damage = 33;
                            gun.BulletsInClip = 10;
                            break;
                        case 1:
                            gun.Cost = 30;
                            gun.Damage = 43;
                            gun.BulletsInClip = 11;
                            break;
                        case 2:
                            gun.Damage = 56;
                            gun.BulletsInClip = 12;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // SPAS has costs of 70 and 31, damage of 7, 9 and 12, and clips of 5, 6 and 7.
                case "SPAS":
                    switch (gun.GunLevel)
                    {
                        case 0:
                            gun.Cost = 70;
                            gun.Damage = 7;
                            gun.BulletsInClip = 5;
                            break;
                        case 1:
                            gun.Cost = 31;
                            gun.Damage = 9;
                            gun.BulletsInClip = 6;
                            break;
                        case 2:
                            gun.Damage = 12;
                            gun.BulletsInClip = 7;
                            break;
                        default:
                            break;
                    }
                    gun.BulletsMax = gun.BulletsInClip;
                    gun.BulletsNow = gun.BulletsInClip;
                    break;
                // The three grenades land here and are left untouched.
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Adds one clip to every entry's BulletsMax, owned or not; for example, AK47 at 30 with a
    /// 30-round clip goes to 60, and repeated calls keep growing it.
    /// </summary>
    public static void AddClipToAll()
    {
        foreach (GunDefinition gun in AllGuns)
        {
            gun.BulletsMax = gun.BulletsMax + gun.BulletsInClip;
        }
    }

    /* shop selector */

    internal static List<GunDefinition> AllActivateGuns()
    {
        // Returns a new list of owned guns sorted by Name with the default string comparer.
        // Changing the list does not touch AllGuns, but its elements are the shared entries.
        return AllGuns.Where(g => g.Activate == true).OrderBy( g => g.Name ).ToList();
    }

    internal static List<string> AllActivateGunsName()
    {
        // Uses the same filter and order as AllActivateGuns but returns only names, so an index
        // into this list matches an index into that one.
        return AllGuns.Where(g => g.Activate).OrderBy( g => g.Name ).Select(n => n.Name).ToList();
    }
	/* shop selector */

    internal static void UpgradeByName(string name, int gunLevel)
    {
        // Looks up the entry once, then applies the table for the requested level. The lookup
        // gives null only for names outside the table, and those fall to the outer default without
        // using it.
        GunDefinition gun = GunDefinition.FindByName(name);

        // Switches on the name argument rather than gun.Name; the two are equal whenever the
        // lookup succeeded.
        switch (name)
        {
            case "AK47":
                // Level 0 sets stats without writing GunLevel, for every gun except
                // Grenade_Launcher. The stored level therefore only changes on 1 or 2, and a gun
                // at level 2 given 0 keeps GunLevel 2 with level-0 stats.
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 52;
                        gun.BulletsInClip = 30;
                        gun.Damage = 20;
                        break;
                    // When onActivatedGun upgrades an owned AK47 from level 0, it asks for 1 and
                    // gets cost 26, damage 26 and clip 33. The tail then sets BulletsMax and
                    // BulletsNow to 33.
                    case 1:
                        gun.Cost = 26;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 26;
                        gun.BulletsInClip = 33;
                        break;
                    // Level 2 sets only damage and clip, so when Gun.Awake restores level 2
                    // directly, Cost stays at the table's 52.
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 34;
                        gun.BulletsInClip = 35;
                        break;
                    // Levels above 2 or below 0 skip the table, but the tail below still resets
                    // the ammo to one clip.
                    default:
                        break;
                }
                // This shared tail makes every upgrade a full refill at the new clip size.
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // The clip stays 40, while damage moves 25, 33, 42.
            case "AK47_spec":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 65;
                        gun.Damage = 25;
                        gun.BulletsInClip = 40;
                        break;
                    case 1:
                        gun.Cost = 33;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 33;
                        gun.BulletsInClip = 40;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 42;
                        gun.BulletsInClip = 40;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Damage moves 20, 26, 34 and the clip 6, 7, 8.
            case "DesertEagleRegular":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 33;
                        gun.Damage = 20;
                        gun.BulletsInClip = 6;
                        break;
                    case 1:
                        gun.Cost = 17;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 26;
                        gun.BulletsInClip = 7;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 34;
                        gun.BulletsInClip = 8;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Damage moves 27, 35, 46 and the clip 7, 8, 9.
            case "DesertEagleGold":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 46;
                        gun.Damage = 27;
                        gun.BulletsInClip = 7;
                        break;
                    case 1:
                        gun.Cost = 23;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 35;
                        gun.BulletsInClip = 8;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 46;
                        gun.BulletsInClip = 9;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Levels 1 and 2 set BulletsMax to one clip (7, then 8), while level 0 sets 12 with
            // BulletsNow 6. Glock has no shared tail, so any other level leaves it untouched.
            case "Glock":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 38;
                        gun.BulletsMax = 12;
                        gun.BulletsNow = 6;
                        gun.Damage = 15;
                        gun.BulletsInClip = 6;
                        break;
                    case 1:
                        gun.Cost = 38;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 20;
                        gun.BulletsInClip = 7;
                        gun.BulletsMax = gun.BulletsInClip;
                        gun.BulletsNow = gun.BulletsInClip;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 26;
                        gun.BulletsInClip = 8;
                        gun.BulletsMax = gun.BulletsInClip;
                        gun.BulletsNow = gun.BulletsInClip;
                        break;
                    default:
                        break;
                }
                break;
            case "Grenade_Launcher":
                switch (gunLevel)
                {
                    // This is the only level-0 branch that writes GunLevel, so resetting
                    // Grenade_Launcher to 0 also lowers its stored level.
                    case 0:
                        gun.Cost = 135;
                        gun.GunLevel = gunLevel;
                        gun.BulletsMax = 10;
                        gun.BulletsNow = 10;
                        gun.Damage = 22;
                        gun.BulletsInClip = 10;
                        break;
                    case 1:
                        gun.Cost = 34;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 29;
                        gun.BulletsInClip = 11;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 37;
                        gun.BulletsInClip = 12;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Damage moves 8, 10, 14 and the clip 100, 150, 200.
            case "Hellfire":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 33;
                        gun.Damage = 8;
                        gun.BulletsInClip = 100;
                        break;
                    case 1:
                        gun.Cost = 39;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 10;
                        gun.BulletsInClip = 150;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 14;
                        gun.BulletsInClip = 200;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Damage moves 17, 22, 29 and the clip 30, 33, 35.
            case "M16_spec":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 52;
                        gun.Damage = 17;
                        gun.BulletsInClip = 30;
                        break;
                    case 1:
                        gun.Cost = 26;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 22;
                        gun.BulletsInClip = 33;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 29;
                        gun.BulletsInClip = 35;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Levels 1 and 2 set no Cost, so after the purchase the shop keeps showing 160.
            case "Rocket_Launcher_BMFG":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 160;
                        gun.Damage = 100;
                        gun.BulletsInClip = 1;
                        break;
                    case 1:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 100;
                        gun.BulletsInClip = 1;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.BulletsInClip = 1;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Damage moves 6, 8, 10 and the clip 6, 7, 8.
            case "Shotgun":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 52;
                        gun.Damage = 6;
                        gun.BulletsInClip = 6;
                        break;
                    case 1:
                        gun.Cost = 26;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 8;
                        gun.BulletsInClip = 7;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 10;
                        gun.BulletsInClip = 8;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Cost stays 140 after level 0, and damage holds at 110 while the clip grows 5, 6, 7.
            case "SniperStrong":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 140;
                        gun.Damage = 110;
                        gun.BulletsInClip = 5;
                        break;
                    case 1:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 110;
                        gun.BulletsInClip = 6;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.BulletsInClip = 7;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Damage moves 33, 43, 56 and the clip 10, 11, 12.
            case "SniperWeak":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 70;
                        gun.Damage = 33;
                        gun.BulletsInClip = 10;
                        break;
                    case 1:
                        gun.Cost = 30;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 43;
                        gun.BulletsInClip = 11;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 56;
                        gun.BulletsInClip = 12;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Damage moves 7, 9, 12 and the clip 5, 6, 7.
            case "SPAS":
                switch (gunLevel)
                {
                    case 0:
                        gun.Cost = 70;
                        gun.Damage = 7;
                        gun.BulletsInClip = 5;
                        break;
                    case 1:
                        gun.Cost = 31;
                        gun.GunLevel = gunLevel;
                        gun.Damage = 9;
                        gun.BulletsInClip = 6;
                        break;
                    case 2:
                        gun.GunLevel = gunLevel;
                        gun.Damage = 12;
                        gun.BulletsInClip = 7;
                        break;
                    default:
                        break;
                }
                gun.BulletsMax = gun.BulletsInClip;
                gun.BulletsNow = gun.BulletsInClip;
                break;
            // Unknown names, including the three grenades, do nothing here.
            default:
                break;
        }
    }
}
