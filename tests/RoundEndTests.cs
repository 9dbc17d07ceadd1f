/*
 * Plays rounds from the main menu through host commands and checks the pause menu, the revive
 * panel, the game-over panel and what a round saves. Saved data is read back by opening a new Game
 * on the same DataDir. The helpers tap until the revive panel appears, or time a tap so the bullet
 * meets a chosen dragon. One test also calls GameData directly to check the end-of-round score
 * test.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Pause, revive, game over, options, and what a round saves.</summary>
[Collection("game")]
public class RoundEndTests
{
	/// <summary>
	/// Looked up on every use, so it always returns the BattleUI in the scene at that moment rather
	/// than one from an earlier game.
	/// </summary>
	static BattleUI Ui => (BattleUI)Object.FindObjectOfType(typeof(BattleUI));

	/// <summary>Starts a round and shoots until the ammo is gone and the revive panel is up.</summary>
	static int PlayOutTheAmmo(Game game, string start = "click GameStart")
	{
		game.Run(start, "wait 2");
		return ShootUntilRevive(game);
	}

	static int ShootUntilRevive(Game game)
	{
		int shots = 0;
		// Taps every 0.4 s, at most 100 times. The as cast gives null for any other popup, which
		// Unity's bool conversion reads as false. The return value is the number of taps made
		// before the revive panel showed.
		for (; shots < 100 && !(Ui.Panel_Pop as Panel_FuHuo); shots++) game.Run("tap", "wait 0.4");
		Assert.True(Ui.Panel_Pop as Panel_FuHuo);
		return shots;
	}

	/// <summary>Taps when the bullet will meet the dragon on its path from the gun to the end point.</summary>
	static void TapOn(Game game, BattleMoster m)
	{
		Vector3 a = Ui.Player.FireStartPos, b = Ui.Player.FireEndTr.position, at = m.transform.localPosition;
		// f is the fraction of the gun-to-end height at which the dragon flies, and x is where the
		// bullet's path crosses that height. With a gun at y -300, an end at 300 and the dragon at
		// y 0, f is 0.5 and x is 0.
		float f = (at.y - a.y) / (b.y - a.y), x = a.x + (b.x - a.x) * f;
		// Time for the dragon to reach x, moving toward smaller x at FlySpeed, minus the bullet's
		// flight to that height. With at.x 200, FlySpeed 400 and a fire time of 0.6, the wait is
		// 0.5 − 0.3 = 0.2 s.
		float wait = (at.x - x) / m.FlySpeed - GameValue.GetFireMoveTime() * f;
		// InvariantCulture writes the wait with a dot whatever the machine's culture.
		game.Run("wait " + wait.ToString(CultureInfo.InvariantCulture), "tap", "wait 0.5");
	}

	[Fact]
	public void PauseStopsTheDragonsAndContinueResumesThem()
	{
		using var game = Game.AtMenu();
		game.Run("click GameStart", "wait 3");
		var dragon = Ui.MosterManage.FlyMosterList.First();
		string paused = game.Run("click Btn_Pause", "show");
		Assert.Contains("Panel_GamePause", paused);
		var at = dragon.transform.localPosition;
		int flying = Ui.MosterManage.FlyMosterList.Count;
		game.Run("wait 3");
		// During the pause the dragon must not move, and no dragon may be added or removed.
		Assert.Equal(at, dragon.transform.localPosition);
		Assert.Equal(flying, Ui.MosterManage.FlyMosterList.Count);
		Assert.Contains("Panel_GameOptions", game.Run("click 设置", "show"));
		Assert.Same(Ui.Panel_UpPop, Object.FindObjectOfType(typeof(Panel_GameOptions)));
		game.Run("click 返回", "click 继续", "wait 0.5");
		Assert.NotEqual(at, dragon.transform.localPosition);
		Assert.Equal(GameState.Playing, Ui.GAMESTATE);
		// Two presses of the pause button open and close the pause panel, and play continues.
		Assert.DoesNotContain("Panel_GamePause", game.Run("click Btn_Pause", "click Btn_Pause", "show"));
		Assert.Equal(GameState.Playing, Ui.GAMESTATE);
		string menu = game.Run("click Btn_Pause", "click 主菜单", "wait 1.5", "show");
		Assert.Contains("panels: Panel_BG, Panel_GameMain, Panel_PlayerData", menu);
		Assert.True(Ui.Player.PlayAni.IsPlaying("sleep"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterAPauseTheNextDragonComesWhenTheRestOfItsIntervalHasPassed()
	{
		using var game = Game.AtMenu();
		game.Run("click GameStart", "wait 2");
		var time = Ui.MosterManage.FlyTime;
		int n = time.Num;
		// Waits for a spawn so timing starts just after one. After 0.2 s more, left is what
		// remains of the interval: a TimeCD of 1.0 leaves 0.8.
		for (int i = 0; i < 300 && time.Num == n; i++) game.Run("wait 0.01");
		game.Run("wait 0.2");
		float left = time.TimeCD - (Time.time - time.TimeSave);
		n = time.Num;
		game.Run("click Btn_Pause", "wait 3", "click 继续");
		float resumed = Time.time;
		for (int i = 0; i < 300 && time.Num == n; i++) game.Run("wait 0.01");
		// The 3 s pause must not count toward the interval, so the next spawn comes left seconds
		// after resuming, within 0.07 s.
		Assert.Equal(left, Time.time - resumed, 0.07);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARoundOutOfAmmoCountsDownToTheGameOverAndSavesGoldAndRecord()
	{
		string dir;
		int score;
		using (var game = Game.AtMenu())
		{
			dir = game.DataDir;
			int sent = GameHost.Server.Messages.Count;
			PlayOutTheAmmo(game);
			string fuhuo = game.Run("wait 1", "show");
			Assert.Contains("label 没子弹: 子弹用完了", fuhuo);
			Assert.Contains("label 复活所需金币: 100", fuhuo);
			// One second in, the countdown shows a digit from 1 to 4; five seconds later the
			// game-over panel is up.
			Assert.Matches("label 倒计时: [1-4]", fuhuo);
			Assert.Contains("Nobullet", fuhuo);
			score = Ui.GAME_Score;
			Assert.True(score > 0);
			string over = game.Run("wait 5", "show");
			Assert.Contains("Panel_GameOver", over);
			Assert.Contains("label 分数: " + score, over);
			// The figures use integer division: a score of 1234 shows 3% and 123 gold.
			Assert.Contains("label 击败: " + (score / 500 + 1) + "%", over);
			Assert.Contains("sprite 称号: chenhao_1", over);
			Assert.Contains("label 金币: " + score / 10, over);
			Assert.Contains("label HightScore: " + score, over);
			Assert.Contains("label 新纪录: 新纪录", over);
			Assert.Equal(score / 10, GAMEDATA.GetGold());
			Assert.Contains(GameCenterManager.Record, r => r.StartsWith("reportScore " + score + " "));
			Assert.Contains("panels: Panel_BG, Panel_GameMain, Panel_PlayerData", game.Run("click 主菜单", "wait 1.5", "show"));
			// Only messages sent during this round are searched, for the battle-end ID carrying
			// the score.
			Assert.Contains(GameHost.Server.Messages.Skip(sent), m => m.Active == PhpManage.GetDATAID("战斗结束").ToString() && m.Value == score.ToString());
			Assert.Empty(Engine.Errors);
		}
		// A new Game on the same folder must read back the gold and the best score.
		using (var again = new Game(dir))
		{
			Assert.Contains("label 金币: " + score / 10, again.Run("wait 6", "show"));
			Assert.Contains("label 最高分: " + score, again.Run("click GameStart", "wait 1", "show"));
		}
	}

	[Fact]
	public void GameOverReturnsTheFlyingDragonsToTheIdlePool()
	{
		using var game = Game.AtMenu();
		game.Run("click GameStart", "wait 3");
		var manage = Ui.MosterManage;
		// One bullet left, so a single tap empties the ammo and brings up the revive panel.
		Ui.FireNum = 1;
		game.Run("tap", "wait 0.1");
		Assert.True(Ui.Panel_Pop as Panel_FuHuo);
		var flying = manage.FlyMosterList.ToList();
		Assert.NotEmpty(flying);
		// The end button is clicked three times, because two clicks leave the revive panel up.
		Assert.Contains("Panel_GameOver", game.Run("click 结束游戏", "click 结束游戏", "click 结束游戏", "wait 0.1", "show"));
		Assert.Empty(manage.FlyMosterList);
		Assert.All(flying, m => Assert.Equal(BattleMoster.MosterState.Idle, m.state));
		Assert.Subset(manage.IdleMosterList.ToHashSet(), flying.ToHashSet());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReviveTakesTheGoldAndRefillsTheAmmoOrOpensTheGoldShop()
	{
		using var game = Game.AtMenu();
		// A revive at 100 leaves 50 of the 150 gold and refills the ammo to FireMax. The next
		// revive costs 300, which is more than 50, so the click opens the shop and takes no gold.
		GAMEDATA.AddGold(150);
		PlayOutTheAmmo(game);
		Assert.Contains("label 我的金币: 150", game.Run("show"));
		string revived = game.Run("click 复活", "wait 0.5", "show");
		Assert.Contains("Panel_GamePlayerIng", revived);
		Assert.DoesNotContain("Panel_FuHuo", revived);
		Assert.Contains("label 子弹: 30", revived);
		Assert.Equal(Ui.FireMax, Ui.FireNum);
		Assert.Equal(GameState.Playing, Ui.GAMESTATE);
		Assert.Equal(50, GAMEDATA.GetGold());
		Assert.Contains("buy_fuhuo", revived);
		Assert.True(ShootUntilRevive(game) >= 20);
		Assert.Contains("label 复活所需金币: 300", game.Run("show"));
		string shop = game.Run("click 复活", "show");
		Assert.Contains("Panel_Shop", shop);
		Assert.Same(Ui.Panel_UpPop, Object.FindObjectOfType(typeof(Panel_Shop)));
		Assert.Equal(50, GAMEDATA.GetGold());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABombShowsTheBlastAndEndGameNeedsThreeClicks()
	{
		using var game = Game.AtMenu();
		game.Run("click GameStart", "wait 3");
		var m = Ui.MosterManage.FlyMosterList.OrderByDescending(d => d.transform.localPosition.x).First();
		// Relaunches the rightmost dragon with type 0, id 0, which the panel title names a bomb
		// dragon, then times a tap to hit it.
		m.SetFly(Ui.MosterManage.GetBuffSpeed(), new BirdIniData { type = 0, id = 0 }, false, false);
		TapOn(game, m);
		string boom = game.Run("wait 1", "show");
		Assert.Contains("label Title: 你打中了炸弹龙", boom);
		Assert.Contains("human_death", boom);
		var fuhuo = (Panel_FuHuo)Ui.Panel_Pop;
		Assert.Equal("Hero_1_boom", fuhuo.heromodel.name);
		Assert.Same(fuhuo.HUB.GetHUB("炸弹").gameObject.transform, fuhuo.heromodel.parent);
		// The hero is hidden while its blast model sits under the HUB element. Only the third end
		// click opens the game-over panel and shows the hero again.
		Assert.False(Ui.Player.PlayerMode.activeSelf);
		Assert.Contains("Panel_FuHuo", game.Run("click 结束游戏", "click 结束游戏", "show"));
		string over = game.Run("click 结束游戏", "show");
		Assert.Contains("Panel_GameOver", over);
		Assert.DoesNotContain("Panel_FuHuo", over);
		Assert.True(Ui.Player.PlayerMode.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OptionsSetTheVolumesOfThePlayingSoundsAndKeepThem()
	{
		string dir;
		using (var game = Game.AtMenu())
		{
			dir = game.DataDir;
			string options = game.Run("click 设置", "show");
			Assert.Contains("bar 音效: 1.00", options);
			Assert.DoesNotContain("Panel_GameMain", options);
			game.Run("type 音效 0.3", "type 音乐 0.5");
			Assert.NotEmpty(Music.MusicPlayIng);
			Assert.All(Music.MusicPlayIng, s => Assert.Equal(0.3f, s.volume, 3));
			Assert.Equal(0.5f, Music.GetBGMSound().volume, 3);
			Assert.Contains("panels: Panel_BG, Panel_GameMain, Panel_PlayerData", game.Run("click 返回", "show"));
			Assert.Empty(Engine.Errors);
		}
		using (var again = new Game(dir))
		{
			Assert.Equal(0.3f, GAMEDATA.GetMusicValue(), 3);
			Assert.Equal(0.5f, Music.GetBGMSound().volume, 3);
			string options = again.Run("wait 6", "click 设置", "show");
			Assert.Contains("bar 音效: 0.30", options);
			Assert.Contains("bar 音乐: 0.50", options);
		}
	}

	[Fact]
	public void ReviveCostRisesWithEachReviveAndAFifthIsRefused()
	{
		using var game = Game.AtMenu();
		// Revive costs by FuHuoCiShu from 0 to 3. At 4 the panel lists the end button alone,
		// although 10000 gold would cover any of these costs.
		int[] cost = { 100, 300, 1000, 5000 };
		for (int i = 0; i < 4; i++)
		{
			GameValue.FuHuoCiShu = i;
			Assert.Equal(cost[i], GameValue.GetFuHuoGold());
			Assert.True(GameValue.GetCanFuHuo());
		}
		GAMEDATA.AddGold(10000);
		game.Run("click GameStart", "wait 2");
		GameValue.FuHuoCiShu = 4;
		ShootUntilRevive(game);
		Assert.Matches("buttons: 结束游戏\n", game.Run("show"));
	}

	[Fact]
	public void ARoundThatFailsTheCheckScoresNothing()
	{
		var d = new GameData();
		// With 129 first shots, 30 used and a score of 40, GameEnd passes 40 but not 41. Adding
		// one bird fire makes 40 fail too.
		d.SetFirstFireNum(129);
		for (int i = 0; i < 30; i++) d.SetFireUse();
		d.AddScore(40);
		Assert.True(d.GameEnd(40));
		Assert.False(d.GameEnd(41));
		d.SetBirdAddFire(1);
		Assert.False(d.GameEnd(40));
		// The English setting is cleared in the finally block. Under it the title sprite carries
		// the _E suffix.
		System.Environment.SetEnvironmentVariable("GAME_LANGUAGE", "English");
		try
		{
			using var game = Game.AtMenu();
			PlayOutTheAmmo(game);
			// Adds score outside the game's own scoring, so the end check fails: score, percent
			// and gold all read 0, there is no new record, and 0 is saved.
			Ui.GAME_Score += 10;
			string over = game.Run("click 结束游戏", "click 结束游戏", "click 结束游戏", "wait 2", "show");
			Assert.Contains("label 分数: 0", over);
			Assert.Contains("label 击败: 0%", over);
			Assert.Contains("label 金币: 0", over);
			Assert.Contains("sprite 称号: chenhao_1_E", over);
			Assert.DoesNotContain("label 新纪录", over);
			Assert.Equal(0, GAMEDATA.GetScore());
			Assert.Contains("Panel_ShopPlayer", game.Run("click ButtonGun", "show"));
			Assert.Empty(Engine.Errors);
		}
		finally { System.Environment.SetEnvironmentVariable("GAME_LANGUAGE", null); }
	}

	[Fact]
	public void DoubleGoldBoughtDoublesTheGoldOfTheNextRound()
	{
		using var game = Game.AtMenu();
		PlayOutTheAmmo(game);
		game.Run("wait 6");
		int gold = GAMEDATA.GetGold();
		IOSInAppPurchaseManager.AnswerPaid = true;
		((Panel_GameOver)Ui.Panel_Pop).Btn_ButtonDouble();
		Assert.True(GAMEDATA.GetDobuldGold());
		PlayOutTheAmmo(game, "click 开始游戏");
		int score = Ui.GAME_Score;
		// The gold is divided before it is doubled: a score of 1234 gives 123 × 2 = 246.
		Assert.Contains("label 金币: " + score / 10 * 2, game.Run("wait 8", "show"));
		Assert.Equal(gold + score / 10 * 2, GAMEDATA.GetGold());
		Assert.Contains("Panel_ShopBird", game.Run("click 鸟店", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BoughtAndEquippedItemsComeBackAndATamperedValueReadsZero()
	{
		string dir;
		using (var game = Game.AtMenu())
		{
			dir = game.DataDir;
			GAMEDATA.AddGold(500);
			// With 500 added gold, buying GunItem_2 leaves 200, as the next game shows.
			game.Run("click 枪店", "wait 1", "click GunItem_2", "click 购买", "click 返回", "wait 1");
		}
		using (var again = new Game(dir))
		{
			Assert.Contains("label 金币: 200", again.Run("wait 6", "show"));
			Assert.True(GAMEDATA.GetEquipIsOwn(1));
			// The bought item is owned at index 1, and a round with it starts with 45 bullets.
			Assert.Contains("label 子弹: 45", again.Run("click GameStart", "wait 1", "show"));
		}
		string file = System.IO.Path.Combine(dir, "PlayerPrefs.json");
		// Edits the stored gold from 200 to 2000 directly in the saved file. The next start must
		// then read the gold as 0.
		System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("\\u0022value\\u0022:200", "\\u0022value\\u0022:2000"));
		using var third = new Game(dir);
		Assert.Contains("label 金币: 0", third.Run("wait 6", "show"));
	}
}
