/*
 * Drives the payment and service classes through the game's own buttons on each build. It checks
 * the gold, ownership and ad flags in GAMEDATA, the requests the platform classes log and the
 * stats posted to the server. Several tests run two Game instances on one data directory to show
 * that purchases and flags survive a restart. Start sets the build flags in GAMESET before the
 * guide is clicked through, and PlayToRevive taps until the ammo runs out to reach the revive and
 * game-over screens. Each payment class's AnswerPaid flag decides whether a purchase is answered
 * as paid.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Billing on each build and the services: sign-in, Game Center, sharing, the gift code, ads.</summary>
[Collection("game")]
public class ServicesTests
{
	static BattleUI UI => (BattleUI)Object.FindObjectOfType(typeof(BattleUI));

	/// <summary>
	/// A stat counts as posted when a message carries the name's DATAID as Active and the given
	/// value; a null server means GameHost.Server.
	/// </summary>
	static bool Posted(string name, string value = "", PhpServer.StatsServer server = null) =>
		(server ?? GameHost.Server).Messages.Any(m => m.Active == PhpManage.GetDATAID(name).ToString() && m.Value == value);

	/// <summary>A fresh game on the given build (GAMESET 苹果, 安卓 or 安卓易接), through the guide to the menu.</summary>
	static Game Start(string build, string dir = null)
	{
		var game = new Game(dir);
		var set = GAMESET.GetGAMESET().Data.GetData("游戏设置");
		// Exactly one of the three build flags is set; any other name clears all three.
		foreach (var k in new[] { "苹果", "安卓", "安卓易接" }) set.GetData(k).Bool = k == build;
		// Six seconds of loading, then two pages forward and 结束 close the guide.
		game.Run("wait 6", "click 下一个", "click 下一个", "click 结束", "wait 1");
		return game;
	}

	/// <summary>Starts a round and shoots at the centre until the ammo is gone and the revive screen opens.</summary>
	static void PlayToRevive(Game game, string start = "click GameStart")
	{
		game.Run(start, "wait 2");
		// Taps every 0.5 s, at most 300 times, until Panel_FuHuo is the pop panel.
		for (int i = 0; i < 300 && !(UI.Panel_Pop is Panel_FuHuo); i++) game.Run("tap", "wait 0.5");
		Assert.IsType<Panel_FuHuo>(UI.Panel_Pop);
	}

	[Fact]
	public void IosGoldShopAnswersUnpaidThenPaidAndRemoveAdsStopsTheInterstitial()
	{
		string dir;
		using (var game = Game.AtMenu())
		{
			dir = game.DataDir;
			// With no gold, buying GunItem_2 opens the login and gold shop panels instead.
			Assert.Contains("panels: Panel_BG, Panel_PlayerData, Panel_LoginIn, Panel_Shop",
				game.Run("click 枪店", "wait 1", "click GunItem_2", "click 购买", "show"));
			game.Run("click 返回", "click 返回", "wait 2");
			bool waiting = false;
			// Records whether the waiting HUB was up when the failure arrived; afterwards it must
			// be hidden.
			IOSInAppPurchaseManager.instance.addEventListener("transaction_failed",
				e => waiting = UI.Panel_UpPop.HUB.GetHUB("等待").gameObject.activeSelf);
			Assert.Contains("buttons: 商店入口, 6, 12, 25, 40, 50, 返回", game.Run("click 商店入口", "show"));
			// With AnswerPaid off the payment is cancelled and no gold is added.
			Assert.Contains("[popup] Fail: Payment cancelled", game.Run("click 6"));
			Assert.True(waiting);
			Assert.False(UI.Panel_UpPop.HUB.GetHUB("等待").gameObject.activeSelf);
			Assert.Equal(0, GAMEDATA.GetGold());
			IOSInAppPurchaseManager.AnswerPaid = true;
			// Paid, button 12 gives 35000 gold and posts 购买金币成功2.
			game.Run("click 12");
			Assert.Equal(35000, GAMEDATA.GetGold());
			Assert.True(Posted("购买金币成功2"));
			// no_ads is hidden on the iOS build (Panel_Shop.SetIAD), so its handler is called as the button would.
			((Panel_Shop)UI.Panel_UpPop).Btn_Buy6();
			Assert.Contains("panels: Panel_BG, Panel_GameMain, Panel_PlayerData", game.Run("click 返回", "wait 1", "show"));
			Assert.Empty(Engine.Errors);
		}
		// The second game reads the save the first one left in dir.
		using (var again = Game.AtMenu(dir))
		{
			Assert.Equal(35000, GAMEDATA.GetGold());
			Assert.True(GAMEDATA.GetRemoveAtIAD());
			PlayToRevive(again);
			// With ads removed, the game-over after 6 s requests no interstitial.
			Assert.Contains("Panel_GameOver", again.Run("wait 6", "show"));
			Assert.DoesNotContain("ShowInterstitialAd", iAdBannerController.Requests);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void IosGameOverReportsTheRecordSharesTheScoreTakesTheCodeAndAsksForTheAd()
	{
		using var game = Game.AtMenu();
		game.Run("click 排行榜入口", "click 成就入口");
		// TakeLast(2) checks that both calls arrived in click order.
		Assert.Equal(new[] { "showLeaderBoards", "showAchievements" }, GameCenterManager.Record.TakeLast(2));
		PlayToRevive(game);
		game.Run("wait 6");
		int score = UI.GAME_Score;
		Assert.True(score > 0);
		Assert.Contains("reportScore " + score + " com.mineto.lielonggaoshou.fenshu", GameCenterManager.Record);
		Assert.Contains("submitAchievement " + score + " com.mineto.lielonggaoshou.100Score False", GameCenterManager.Record);
		Assert.Contains("ShowInterstitialAd", iAdBannerController.Requests);
		game.Run("click 分享", "click ShareSDK");
		string text = (string)cn.sharesdk.unity3d.ShareSDK.Shown.Single()["content"];
		Assert.Contains("拿下" + score + "分", text);
		Assert.Contains(GameValue.GetDownURL(), text);
		Assert.Equal("http://127.0.0.1/download", GameValue.GetDownURL());
		int gold = GAMEDATA.GetGold();
		// A wrong code keeps the 提交分享 button hidden; the right one shows it, and submitting adds
		// 500 gold.
		Assert.DoesNotContain("提交分享", game.Run("type 验证码 1234", "show"));
		game.Run("type 验证码 8888", "click 提交分享");
		Assert.Equal(gold + 500, GAMEDATA.GetGold());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AnAchievementChallengeIsSentAsOne()
	{
		using var game = Game.AtMenu();
		GameCenter.ChallengeAchievement(0, "friend1");
		Assert.Equal("issueAchievementChallenge com.mineto.lielonggaoshou.100Score friend1 Your message here", GameCenterManager.Record.Last());
	}

	[Fact]
	public void TheGiftCodeIsTakenOnceAndTheMenuHidesTheGiftForGood()
	{
		string dir;
		using (var game = Game.AtMenu())
		{
			dir = game.DataDir;
			Assert.Contains("panels: Panel_BG, Panel_GameMain, Panel_PlayerData", game.Run("click 分享", "click Close", "wait 1", "show"));
			// Opening the gift panel posts 礼包界面 even when it is closed at once.
			Assert.True(Posted("礼包界面"));
			game.Run("click 分享");
			string wrong = game.Run("type 验证码 1234", "show");
			Assert.Contains("label 提交分享_错误", wrong);
			Assert.DoesNotContain("提交分享,", wrong);
			Assert.Contains("buttons: 提交分享", game.Run("type 验证码 8888", "show"));
			game.Run("click 提交分享");
			Assert.Equal(500, GAMEDATA.GetGold());
			Assert.True(Posted("领取礼包"));
			Assert.Contains("Panel_ShopPlayer", game.Run("click 跳转枪店", "wait 1", "show"));
			string menu = game.Run("click 返回", "wait 2", "show");
			Assert.Contains("Panel_GameMain, Panel_PlayerData", menu);
			// The leading space and trailing comma match only a button named exactly 分享 in the
			// button list.
			Assert.DoesNotContain(" 分享,", menu);
			Assert.Empty(Engine.Errors);
		}
		using (var again = Game.AtMenu(dir))
		{
			Assert.DoesNotContain(" 分享,", again.Run("show"));
			Assert.Equal(500, GAMEDATA.GetGold());
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void AndroidSignsInAndPaidDoubleGoldDoublesTheNextGameOversGold()
	{
		string dir;
		using (var game = Start("安卓"))
		{
			dir = game.DataDir;
			// On the 安卓 build sign-in goes through AnySDKUser, so no Panel_LoginIn appears.
			Assert.DoesNotContain("Panel_LoginIn", game.Run("show"));
			Assert.Contains("login serverId=1 userId=", anysdk.AnySDKUser.Requests);
			Assert.True(MyAnySdk.anysdk.GetLogin());
			PlayToRevive(game);
			// Unpaid, ButtonDouble leaves the double-gold flag off.
			game.Run("wait 6", "click ButtonDouble", "wait 0.2");
			Assert.False(GAMEDATA.GetDobuldGold());
			anysdk.AnySDKIAP.AnswerPaid = true;
			game.Run("click ButtonDouble", "wait 0.2");
			Assert.True(GAMEDATA.GetDobuldGold());
			Assert.Empty(Engine.Errors);
		}
		using (var again = Start("安卓", dir))
		{
			Assert.True(GAMEDATA.GetDobuldGold());
			int gold = GAMEDATA.GetGold();
			PlayToRevive(again);
			again.Run("wait 6");
			Assert.True(UI.GAME_Score >= 10);
			// With double gold the game-over pays score / 10 * 2 in integer steps, so a score of
			// 57 gives 5 * 2 = 10.
			Assert.Equal(gold + UI.GAME_Score / 10 * 2, GAMEDATA.GetGold());
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void YiJieBuysGoldAndThePromotionalGunAndShowsAdmobEverySecondGameOver()
	{
		// A temporary stats server serves a GetData.json with ChuXiao and Admob set, and
		// GAME_PHP_URL points the game at it; finally clears the variable for later tests.
		string php = Directory.CreateTempSubdirectory("php").FullName;
		File.WriteAllText(Path.Combine(php, "GetData.json"), "{\"ChuXiao\":1,\"Admob\":1,\"DownURL\":\"http://127.0.0.1/download\"}");
		using var server = PhpServer.StatsServer.Start(php);
		Environment.SetEnvironmentVariable("GAME_PHP_URL", server.Url);
		try
		{
			using var game = Start("安卓易接");
			PlayToRevive(game);
			string shop = game.Run("click 复活", "show");
			Assert.Contains("panels: Panel_BG, Panel_LoginIn, Panel_Shop", shop);
			// The 6 item is listed at 2000 gold, and paying for it adds exactly that.
			Assert.Contains("label Label: 2000\n  label Gold_1: 2", shop.Replace("\r", ""));
			game.Run("click 6", "wait 0.2");
			Assert.Equal(0, GAMEDATA.GetGold());
			YiJiePayC.AnswerPaid = true;
			game.Run("click 6", "wait 0.2");
			Assert.Equal(2000, GAMEDATA.GetGold());
			YiJiePayC.AnswerPaid = false;
			Assert.Contains("Panel_FuHuo", game.Run("click 返回", "show"));
			// With ChuXiao on, 促销 shows on the game-over; it buys gun 1 only when paid and then
			// equips it.
			Assert.Contains("促销", game.Run("wait 6", "show"));
			game.Run("click 促销", "wait 0.2");
			Assert.False(GAMEDATA.GetEquipIsOwn(1));
			YiJiePayC.AnswerPaid = true;
			game.Run("click 促销", "wait 0.2");
			Assert.True(GAMEDATA.GetEquipIsOwn(1));
			Assert.Equal(1, GAMEDATA.GetEquipGunID());
			Assert.True(Posted("购买促销枪", "1", server));
			// No interstitial after the first game-over; the second game-over adds exactly one and
			// posts 广告插屏.
			Assert.Empty(AdmobVNTIS_Interstitial.Requests);
			PlayToRevive(game, "click 开始游戏");
			game.Run("wait 6");
			Assert.Single(AdmobVNTIS_Interstitial.Requests);
			Assert.True(Posted("广告插屏", "", server));
			Assert.Empty(Engine.Errors);
		}
		finally { Environment.SetEnvironmentVariable("GAME_PHP_URL", null); }
	}

	[Fact]
	public void YiJieHeroPaidForShowsEquipNotBuy()
	{
		using var game = Start("安卓易接");
		YiJiePayC.AnswerPaid = true;
		// A paid hero purchase marks the hero owned and turns 购买 into 装备.
		string bought = game.Run("click 枪店", "wait 1", "click 按钮_人物", "click PlayerColorItem_1", "click 购买", "wait 0.2", "show");
		Assert.True(GAMEDATA.GetPlayerData().AllPlayer[1].GetOwn());
		Assert.Contains("PlayerColorItem_1, 装备, 按钮_武器", bought);
		Assert.Empty(Engine.Errors);
	}
}
