/*
 * Checks GunDefinition's shared registry of guns and bombs as World.Start leaves it: lookup and
 * activation by name, the order of the active lists, full ammo, the extra clip, level upgrades and
 * DefaultStats. Each test calls World.Start first, and every expected number is read from that
 * started registry.
 */
using System.Linq;
using Xunit;

// The gun definitions the shop, the scroller and the bombs share.
public class GunDefinitionTests
{
	static GunDefinition Gun(string name) { return GunDefinition.FindByName(name); }

	[Fact]
	public void FindActivateAndTheActiveListsInOneOrder()
	{
		World.Start();
		// Bazooka is not in the registry, so activating it by name adds nothing to the active
		// lists below.
		Assert.Null(Gun("Bazooka"));
		GunDefinition.ActivateByName("Bazooka");
		GunDefinition.ActivateByName("Shotgun");
		GunDefinition.ActivateByName("AK47");
		// The lists come out in name order, not in activation order, and Frag_Grenade and
		// SmokeGrenade are already active after World.Start.
		var names = new[] { "AK47", "Frag_Grenade", "Shotgun", "SmokeGrenade" };
		Assert.Equal(names, GunDefinition.AllActivateGuns().Select(g => g.Name));
		// The item info label indexes these names by the scroller's index over AllActivateGuns.
		Assert.Equal(names, GunDefinition.AllActivateGunsName());
	}

	[Fact]
	public void FullAmmoFillsOnlyActiveGunsAndExtraClipAddsOneToAll()
	{
		World.Start();
		Gun("AK47").BulletsNow = 3;
		GunDefinition.FullAmmo();
		var frag = Gun("Frag_Grenade");
		Assert.Equal(new[] { 500, 1000 }, new[] { frag.BulletsNow, frag.BulletsMax });
		// AK47 was never activated here, so FullAmmo leaves its 3 bullets alone while active
		// Frag_Grenade goes to 500 of 1000.
		Assert.Equal(3, Gun("AK47").BulletsNow);
		// The clip is added to inactive guns too, which is why Glock's and AK47's maximums both
		// change.
		GunDefinition.AddClipToAll();
		Assert.Equal(18, Gun("Glock").BulletsMax);
		Assert.Equal(60, Gun("AK47").BulletsMax);
	}

	[Fact]
	public void UpgradesStepLevelAndStatsAndDefaultStatsRestoreTheLevelsStats()
	{
		World.Start();
		var ak = Gun("AK47");
		GunDefinition.UpgradeByName("AK47", 1);
		Assert.Equal(new[] { 1, 26, 26, 33, 33, 33 }, new[] { ak.GunLevel, ak.Cost, ak.Damage, ak.BulletsInClip, ak.BulletsMax, ak.BulletsNow });
		GunDefinition.UpgradeByName("AK47", 2);
		Assert.Equal(new[] { 2, 34, 35 }, new[] { ak.GunLevel, ak.Damage, ak.BulletsInClip });
		GunDefinition.UpgradeByName("Glock", 2);
		Assert.Equal(8, Gun("Glock").BulletsMax);

		ak.BulletsNow = 1;
		Gun("Frag_Grenade").BulletsNow = 2;
		// DefaultStats keeps the level-2 damage of 34 and refills AK47 to its clip of 35, but
		// leaves the bomb's count of 2 alone.
		GunDefinition.DefaultStats();
		Assert.Equal(new[] { 34, 35, 35 }, new[] { ak.Damage, ak.BulletsMax, ak.BulletsNow });
		Assert.Equal(new[] { 16, 8 }, new[] { Gun("Glock").BulletsMax, Gun("Glock").BulletsNow });
		Assert.Equal(52, Gun("Shotgun").Cost);
		Assert.Equal(2, Gun("Frag_Grenade").BulletsNow);
	}
}
