/*
 * Plays rounds through the Game driver by scripting taps and waits, then checks the screen dump
 * that "show" returns, the dragons' states and the manager's lists. The helpers build on each
 * other. Round starts a round, and Meets predicts whether a shot fired now will overlap a dragon.
 * TapWhen polls frame by frame until that prediction singles out one target, or none, and only
 * then taps. Shoot and TapMiss wrap TapWhen for a hit on a regular dragon or a clean miss. Shoot
 * can retype its target through SetFly just before the tap, which is how the ice, rage, ammo, hat
 * and bomb dragons are reached on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Fly = BattleMoster.MosterState;

/// <summary>A round: taps fire, dragons fly, hits score by the combo, a miss resets it, ammo, the
/// dragons' effects and the thief.</summary>
[Collection("game")]
public class RoundTests
{
	static BattleUI UI => (BattleUI)UnityEngine.Object.FindObjectOfType(typeof(BattleUI));
	static BattleMosterManage Manage => UI.MosterManage;

	/// <summary>A round started from the menu, the hero awake.</summary>
	static Game Round()
	{
		var game = Game.AtMenu();
		// The 1.5 s wait lets dragons start flying; a tap right after GameStart fires nothing.
		game.Run("click GameStart", "wait 1.5");
		return game;
	}

	/// <summary>Whether a shot fired now meets a dragon at p flying left at v: the bullet's box
	/// (30 x 30) against the dragon's (120 x 90), frame by frame along the flight, widened by margin.</summary>
	static bool Meets(Vector3 p, float v, float margin)
	{
		// The bullet moves in a straight line from FireStartPos to the end marker over
		// GetFireMoveTime seconds, sampled at 30 frames a second, so a 0.5 s flight gives n = 15
		// samples.
		Vector3 s = UI.Player.FireStartPos, e = UI.Player.FireEndTr.position;
		int n = Mathf.RoundToInt(GameValue.GetFireMoveTime() * 30);
		for (int k = 0; k < n; k++)
		{
			// At sample k the bullet is k/n of the way along, while the dragon's x has dropped by
			// v*k/30. The centres are compared against half the summed widths (15 + 60 = 75) and
			// heights (15 + 45 = 60); a positive margin widens both, a negative one narrows them.
			Vector3 b = s + (e - s) * k / n;
			if (Mathf.Abs(b.x - p.x + v * k / 30) < 75 + margin && Mathf.Abs(b.y - p.y) < 60 + margin) return true;
		}
		// Also reached when the fire time is under 1/60 s, since n then rounds to 0 and the loop
		// never runs.
		return false;
	}

	/// <summary>Waits frame by frame until a shot fired now surely meets one dragon that target picks
	/// (null: none) and surely no other, lets aim act on that dragon, then taps; the screen 0.4 s later.</summary>
	static string TapWhen(Game game, Func<BattleMoster, bool> target, Action<BattleMoster> aim = null)
	{
		// Each live dragon's x from the previous poll. A dragon's speed is only known after it has
		// been seen once, so a newly appeared dragon holds the shot back by one poll.
		var last = new Dictionary<BattleMoster, float>();
		// 900 polls of 0.01 s give about nine seconds of round time before giving up.
		for (int i = 0; i < 900; i++)
		{
			// Only dragons flying or in MaoZi can be hit or get in the way; idle, stealing or
			// dying ones are ignored.
			var live = Manage.FlyMosterList.Where(m => m.state == Fly.Fly || m.state == Fly.MaoZi).ToList();
			if (live.All(last.ContainsKey))
			{
				// The speed given to Meets is the x lost since the previous poll times 30, so 4
				// units lost gives v = 120.
				Func<BattleMoster, float, bool> meets = (m, margin) => Meets(m.transform.localPosition, (last[m] - m.transform.localPosition.x) * 30, margin);
				// The target must meet even with the boxes narrowed by 10, so the hit is sure;
				// every other dragon must miss even with them widened by 10.
				var hit = live.Where(m => target != null && target(m) && meets(m, -10)).FirstOrDefault();
				// With target null no hit is wanted, so the tap waits until every live dragon is
				// clear by the wide margin.
				if ((target == null || hit) && live.All(m => m == hit || !meets(m, 10)))
				{
					// aim runs before the tap, so any retyping is in place when the bullet
					// arrives.
					if (hit) aim?.Invoke(hit);
					// 0.4 s covers the flight and the hit or drop, so the returned dump shows the
					// result.
					return game.Run("tap", "wait 0.4", "show");
				}
			}
			// Recorded after the check, so the next poll measures movement against this frame.
			foreach (var m in live) last[m] = m.transform.localPosition.x;
			game.Run("wait 0.01");
		}
		throw new Exception("no clear shot");
	}

	static string TapMiss(Game game) => TapWhen(game, null);

	/// <summary>
	/// Flying, with no effect and one life, so one hit kills it and scores with no side effect.
	/// </summary>
	static bool Regular(BattleMoster m) => m.state == Fly.Fly && m.Data.GetEffectID() == 0 && m.Data.GetLife() == 1;

	/// <summary>Shoots a regular dragon, made the given type (type -1: left as it is) through SetFly
	/// in the moment it is alone in the line of fire.</summary>
	static (BattleMoster, string) Shoot(Game game, int type = -1, int id = 0)
	{
		// Set by the aim callback, which TapWhen runs just before it taps.
		BattleMoster shot = null;
		string shown = TapWhen(game, Regular, m =>
		{
			shot = m;
			if (type < 0) return;
			// The current model goes back through GTool.Despawner before SetFly gives the dragon
			// the new type and id, with the manager's buffed speed and its rage and ice flags.
			GTool.Despawner(m.BirdModel.transform);
			m.SetFly(Manage.GetBuffSpeed(), new BirdIniData { type = type, id = id }, Manage.State_Rage, Manage.State_ICE);
		});
		return (shot, shown);
	}

	[Fact]
	public void TapsFireHitAndScoreByTheCombo()
	{
		using var game = Game.AtMenu();
		GAMEDATA.AddScore(12);
		string start = game.Run("click GameStart", "show");
		Assert.Contains("Panel_GamePlayerIng", start);
		Assert.Contains("label 子弹: 30", start);
		Assert.Contains("label 最高分: 12", start);
		Assert.True(UI.Player.PlayAni.IsPlaying("sleep_stand"));
		// A tap while the hero still sleeps spends no ammo.
		Assert.Contains("label 子弹: 30", game.Run("tap", "show"));
		Assert.Matches("dragon dragon_\\w+ Fly at", game.Run("wait 1.5", "show"));

		var (first, hit) = Shoot(game);
		Assert.Contains("label 子弹: 29", hit);
		Assert.Contains("label 连击: 1", hit);
		Assert.Contains("label 分数: 10", hit);
		Assert.Contains("label 最高分: 2", hit);
		Assert.DoesNotContain("刷新纪录", hit);
		Assert.Contains("sprite die_", hit);
		Assert.Contains("fire_gun_1, hit_", hit);
		Assert.Equal(Fly.Idle, first.state);
		Assert.Contains(first, Manage.IdleMosterList);

		// The second hit adds 15 on a combo of 2 (10 + 15 = 25), passing the stored 12 and raising
		// the 新纪录 note.
		string again = Shoot(game).Item2;
		Assert.Contains("label 子弹: 28", again);
		Assert.Contains("label 分数: 25", again);
		Assert.Contains("label 最高分: 25", again);
		Assert.Contains("label 刷新纪录: 新纪录", again);

		// A miss spends a shot and resets the combo to 0, but keeps the score.
		string miss = TapMiss(game);
		Assert.Contains("label 子弹: 27", miss);
		Assert.Contains("label 连击: 0", miss);
		Assert.Contains("label 分数: 25", miss);
		Assert.Contains("drop", miss);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AHatHitScoresOnceAKillFiveTimesAndAMissResetsToTheStartCombo()
	{
		using var game = Game.AtMenu();
		// Owning every dragon of group 2 raises the starting combo to 2.
		foreach (var bird in GAMEDATA.GetPlayerData().AllDataBirdS[2].DataBirdS) GAMEDATA.BuyBrid(bird);
		Assert.Contains("label 连击: 2", game.Run("click GameStart", "wait 1.5", "show"));

		// Type 2 with id 1 gives a hat dragon. The hit scores 4 and knocks off the hat, leaving
		// the dragon in MaoZi with one life.
		var (hat, hit) = Shoot(game, 2, 1);
		Assert.Contains("label 连击: 3", hit);
		Assert.Contains("label 分数: 4", hit);
		Assert.Contains("hat_1", hit);
		Assert.Equal(1, hat.Data.GetLife());
		Assert.Equal(Fly.MaoZi, hat.state);
		float x = hat.transform.localPosition.x;
		while (hat.state == Fly.MaoZi) game.Run("wait 0.01");
		Assert.True(hat.transform.localPosition.x > x + 100, "knocked back");
		x = hat.transform.localPosition.x;
		game.Run("wait 0.5");
		// x lost over 0.5 s, doubled, is the speed per second, expected at 1.2 times the move
		// speed within 1.
		Assert.Equal(hat.Data.GetMoveSpeed() * 1.2f, (x - hat.transform.localPosition.x) * 2, 1.0);

		// The kill on combo 4 adds 25 (4 + 25 = 29).
		string kill = Shoot(game).Item2;
		Assert.Contains("label 连击: 4", kill);
		Assert.Contains("label 分数: 29", kill);

		// With group 2 owned, a miss resets the combo to the starting 2, not 0.
		string miss = TapMiss(game);
		Assert.Contains("label 连击: 2", miss);
		Assert.Contains("label 分数: 29", miss);
		game.Run("wait 0.5");
		Assert.True(UI.Player.PlayAni.IsPlaying("bad"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ATapFiresOnceAfterTheInputIsTurnedOffAndOnAgain()
	{
		using var game = Round();
		var input = UI.GetInput();
		input.enabled = false;
		input.enabled = true;
		string shot = game.Run("tap", "wait 0.1", "show");
		Assert.Contains("label 子弹: 29", shot);
		// Splitting on fire_gun_1 and skipping the first piece counts its occurrences; exactly one
		// shot must fire after the toggle.
		Assert.Single(shot.Split("fire_gun_1").Skip(1));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AShotDragonsDeathEffectPlaysToItsLastFrame()
	{
		using var game = Round();
		Shoot(game);
		// The backreference requires the sprite's name to be the effect's own name followed by _2.
		Assert.Matches(@"sprite (die_\w+): \1_2", game.Run("wait 0.5", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheRoundEndsWhenTheAmmoRunsOut()
	{
		using var game = Round();
		string shown = "";
		// At most 40 misses; the loop stops as soon as the revive panel shows.
		for (int i = 0; i < 40 && !shown.Contains("Panel_FuHuo"); i++) shown = TapMiss(game);
		Assert.Contains("Panel_FuHuo", shown);
		Assert.Contains("label 没子弹", shown);
		Assert.DoesNotContain("label 炸弹", shown);
		Assert.Contains("Nobullet", shown);
		// With no ammo a tap fires nothing.
		Assert.DoesNotContain("fire_gun", game.Run("tap", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnAmmoDragonGivesFiveShotsUpToTheGunsMaximum()
	{
		using var game = Round();
		// At full ammo the ammo dragon's hit spends one shot and its five are capped at 30.
		Assert.Contains("label 子弹: 30", Shoot(game, 0, 3).Item2);
		Assert.Equal(30, UI.FireNum);
		while (UI.FireNum > 25) TapMiss(game);
		int before = UI.FireNum;
		string box = Shoot(game, 0, 3).Item2;
		// Each AccFire in the dump is a shot stolen during the hit. From 25 with no theft, the
		// label reads 25 - 1 + 5 - 0 = 29.
		int stolen = box.Split("AccFire").Length - 1;
		Assert.Contains("label 子弹: " + (before - 1 + 5 - stolen), box);
		Assert.Contains("sprite DropItem: effect_ammo", box);
		Assert.Contains("magazine", game.Run("wait 1", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnIceDragonSlowsTheFlyingDragonsForItsTime()
	{
		using var game = Round();
		Shoot(game, 0, 1);
		Assert.True(Manage.State_ICE);
		var hud = (Panel_GamePlayerIng)UI.Panel_Up;
		Assert.True(hud.ICEAni.ani.isPlaying);
		// A normal-speed dragon far to the right keeps flying through both measurements.
		var other = Manage.FlyMosterList.First(m => m.state == Fly.Fly && m.FlySpeed == m.Data.GetMoveSpeed() && m.transform.localPosition.x > 200);
		Func<float> speed = () => { float x = other.transform.localPosition.x; game.Run("wait 0.5"); return (x - other.transform.localPosition.x) * 2; };
		// Under ice the chosen dragon moves at half its FlySpeed.
		Assert.Equal(other.FlySpeed / 2, speed(), 1.0);
		while (Manage.State_ICE) game.Run("wait 0.01");
		// The ice lasts GetTimeICE seconds from TimeICESave, within 0.05 s.
		Assert.Equal(GameValue.GetTimeICE(), Time.time - Manage.TimeICESave, 0.05);
		Assert.True(hud.ICEAni.ani.IsPlaying("ice_end"));
		Assert.Equal(other.FlySpeed, speed(), 1.0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARageDragonSpawnsDragonsFastForItsTimeThenHoldsBombsBack()
	{
		using var game = Round();
		Shoot(game, 0, 2);
		Assert.True(GameValue.isRageing);
		game.Run("wait 1");
		Assert.Equal(0.15f, Manage.RageValue, 0.001);
		int spawned = UI.gamedata.birdall;
		game.Run("wait 1");
		// Rage spawns at least five dragons in one second.
		Assert.True(UI.gamedata.birdall - spawned >= 5, "spawned " + (UI.gamedata.birdall - spawned));
		while (GameValue.isRageing) game.Run("wait 0.01");
		Assert.Equal(GameValue.GetTimeRage(), Time.time - Manage.TimeRageSave, 0.05);
		Assert.True(GameValue.RageEndToBoom > 0);
		game.Run("wait 0.6");
		Assert.True(((Panel_GamePlayerIng)UI.Panel_Up).RaeAni.ani.IsPlaying("rage_end"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABombDragonBlowsTheHeroUp()
	{
		using var game = Round();
		// Type 0 with id 0 is the bomb dragon; its hit hides the hero's model and leads to the
		// revive panel with the bomb text and no ammo text.
		Shoot(game, 0, 0);
		Assert.False(UI.Player.PlayerMode.activeSelf);
		string shown = game.Run("wait 1", "show");
		Assert.Contains("Panel_FuHuo", shown);
		Assert.Contains("炸弹龙", shown);
		Assert.DoesNotContain("label 没子弹", shown);
		Assert.Contains("human_death", shown);
		Assert.Equal(0, UI.GAME_Score);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARegularDragonThatGetsThroughStealsAShot()
	{
		using var game = Round();
		// The first regular dragon is followed for up to 6 s until it turns to stealing.
		var thief = Manage.FlyMosterList.First(Regular);
		for (int i = 0; i < 600 && thief.state != Fly.Steal; i++) game.Run("wait 0.01");
		var model = thief.BirdModel;
		Assert.Equal("MosterStealFire", model.tag);
		string stolen = "";
		for (int i = 0; i < 300 && !stolen.Contains("AccFire"); i++) stolen = game.Run("wait 0.01", "show");
		Assert.Contains("label 子弹: 29", stolen);
		Assert.True(((Panel_GamePlayerIng)UI.Panel_Up).zidanUI.enabled);
		for (int i = 0; i < 600 && thief.state != Fly.Idle; i++) game.Run("wait 0.01");
		Assert.Contains(thief, Manage.IdleMosterList);
		Assert.DoesNotContain(thief, Manage.StealFireList);
		// For six more seconds no flying dragon may still carry the thief's tag; the wait runs in
		// the loop's step.
		for (int i = 0; i < 600; i++, game.Run("wait 0.01"))
			Assert.All(Manage.FlyMosterList.Where(m => m.state == Fly.Fly), m => Assert.Equal("Moster", m.BirdModel.tag));
		Assert.Empty(Engine.Errors);
	}
}
