using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	[Fact]
	public void Enemy1HitsForFourOnlyInsideItsAttackWindow()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		var enemy = Play.Spawn(arena.enemy1, 0, 0.43f, -3.5f);
		var anim = enemy.GetComponent<enemy1_s>().mesh.GetComponent<Animation>();
		Engine.Step();
		var hits = new List<float>();
		for (int i = 0; i < 300; i++)
		{
			float hp = gg.hp;
			var attack = anim["anim_attack"];
			float phase = attack == null ? 0 : attack.time / attack.length % 1;
			bool attacking = anim.IsPlaying("anim_attack");
			Engine.Step();
			if (gg.hp == hp) continue;
			Assert.Equal(hp - 4, gg.hp);
			Assert.True(attacking);
			hits.Add(phase);
		}
		Assert.True(hits.Count >= 3);
		Assert.All(hits, phase => Assert.InRange(phase, 0.45f, 0.5f));
	}

	[Fact]
	public void KillsAddTheEnemysScoreOnGui()
	{
		var arena = Play.Quiet();
		var score = arena.gui.GetComponent<gui_s>();
		var enemy = Play.Spawn(arena.enemy1, 10, 0.43f, 10);
		var boss = Play.Spawn(arena.boss, -10, 1.65f, 10);
		Engine.Step();
		enemy.SendMessage("set_damage", 11);
		Assert.Equal(100, score.score);
		boss.SendMessage("set_damage", 100);
		Engine.Step();
		Assert.Equal(5100, score.score);
		Assert.True(enemy == null && boss == null);
		Assert.False(Play.Reported("no receiver"));
	}
}
