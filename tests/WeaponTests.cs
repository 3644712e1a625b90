using UnityEngine;
using Xunit;

public class WeaponTests
{
	[Fact]
	public void AnAcidBulletSendsSetDamageSixToTheEnemyItHits()
	{
		var arena = Play.Quiet();
		var enemy = Play.Spawn(arena.enemy1, 0, 1, -15);
		enemy.GetComponent<enemy1_s>().hp = 100;
		Play.Spawn(arena.acidgun_bullet, 0, 1, -25);
		for (int i = 0; i < 30 && enemy.GetComponent<enemy1_s>().hp == 100; i++) Engine.Step();
		Assert.Equal(94, enemy.GetComponent<enemy1_s>().hp);
		Assert.Equal(1, Play.Count("acidgun_exp(Clone)"));
		Assert.Equal(0, Play.Count("acidgun_bullet(Clone)"));
	}

	[Fact]
	public void AFrozenizerShotReachesTheCamerasSetEff()
	{
		var arena = Play.Quiet();
		arena.weapon_box.GetComponent<weapon_anim_s>().current_weapon = 2;
		Input.SetMouseButton(0, true);
		Engine.Run(25);
		Assert.Equal(1, Play.Count("frozen_bullet(Clone)"));
		Assert.False(Play.Reported("set_eff"));
		var overlay = GameObject.Find("shocker_electro_ef").GetComponent<Renderer>().material;
		Assert.InRange(overlay.GetColor("_TintColor").a, 0.9f, 1f);
	}
}
