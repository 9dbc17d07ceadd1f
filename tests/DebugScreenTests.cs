/*
 * Starts the game with a debug screen as the host's root, clicks its GUI controls through host
 * commands, and checks what GameHost.Server, IOSNativePopUpManager and iAdBannerController
 * recorded. The last test presses the debug keys during a round. Each test ends by checking that
 * Engine.Errors is empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The debug screens (started as the host's root) and the debug keys of a round.</summary>
[Collection("game")]
public class DebugScreenTests
{
	[Fact]
	public void PhpDemoSendButtonPostsToTheStatsServer()
	{
		using var game = new Game(root: "PhpDemo");
		game.Run("wait 0.5");
		var demo = (PhpDemo)GameHost.Root.GetComponent(typeof(PhpDemo));
		Assert.Contains("gui button: 游戏结束", game.Run("show"));
		game.Run("click 游戏结束", "wait 0.5");
		// The posted message carries "ID" followed by the demo's own ID, Active "2" and a fixed
		// gold value.
		Assert.Contains(GameHost.Server.Messages, m => m.ID == "ID" + demo.ID && m.Active == "2" && m.Value == "{AddGold:12}");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DemoLogsInAndATestPaymentIsAnsweredUnpaid()
	{
		using var game = new Game(root: "Demo");
		Assert.Contains("gui button: 登陆", game.Run("wait 0.5", "show"));
		// The payment reply carries code=1, and the screen shows both the raw reply and the
		// failure label.
		string screen = game.Run("click 登陆", "wait 0.5", "click 支付0.1元", "wait 0.5", "show");
		Assert.Contains("登陆成功！", screen);
		Assert.Contains("gui button: 登出", screen);
		Assert.Contains("支付反馈信息:>>code=1&msg=pay fail", screen);
		Assert.Contains("支付失败", screen);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShowDEBUGShowsTheLogLinesAndClearsThemOnTheSecondClick()
	{
		using var game = new Game(root: "ShowDEBUG");
		Debug.Log("line one");
		// Logged lines stay hidden until the toggle is clicked; its caption carries the current
		// state, False. Clear!!! leaves the line in place, while 清理 removes both the line and its
		// own button.
		Assert.DoesNotContain("line one", game.Run("wait 0.2", "show"));
		Assert.Contains("gui label: line one", game.Run("click 显示日记:False", "wait 0.2", "show"));
		Assert.Contains("line one", game.Run("click Clear!!!", "wait 0.2", "show"));
		string cleared = game.Run("click 清理", "wait 0.2", "show");
		Assert.DoesNotContain("line one", cleared);
		Assert.DoesNotContain("清理", cleared);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ShopExBuysOnlyWhatIsPaid()
	{
		using var game = new Game(root: "ShopEx");
		// With AnswerPaid unset, the first purchase is cancelled and gold stays 0. Once payments
		// are answered as paid, Buy_2 adds 1000.
		Assert.Contains("gui label: G:0", game.Run("wait 0.5", "click Buy_1", "wait 0.5", "show"));
		Assert.Contains("Fail: Payment cancelled", IOSNativePopUpManager.Messages);
		IOSInAppPurchaseManager.AnswerPaid = true;
		Assert.Contains("gui label: G:1000", game.Run("click Buy_2", "wait 0.5", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PanelIADBannerButtonsAndClose()
	{
		using var game = new Game(root: "Panel_IAD");
		game.Run("wait 0.5", "click Banner Bottom Left", "click Hide", "wait 0.2");
		// Skip(1) leaves out the first recorded request. The banner made by the click gets id 1,
		// and Hide names that id.
		Assert.Equal(new[] { "CreateAdBanner LowerLeft -> 1", "Hide 1" }, iAdBannerController.Requests.Skip(1));
		Assert.DoesNotContain("Panel_IAD", game.Run("click Close", "wait 0.2", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PanelIADHideShowAndDestroyWithoutABannerDoNothing()
	{
		using var game = new Game(root: "Panel_IAD");
		// Hide, Show and Destroy record nothing while no banner exists, both before the banner is
		// made and after it is destroyed. The list therefore holds only the one create and one
		// destroy.
		game.Run("wait 0.5", "click Hide", "click Show", "click Destroy", "click Banner Top Left", "click Destroy", "click Show", "wait 0.2");
		Assert.Equal(new[] { "CreateAdBanner UpperLeft -> 1", "DestroyBanner 1" }, iAdBannerController.Requests.Skip(1));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PanelIADEXReopenedGrantsTheInterstitialGoldOnce()
	{
		using var game = new Game(root: "Panel_IADEX");
		game.Run("wait 0.2");
		((Panel)GameHost.Root.GetComponent(typeof(Panel_IADEX))).Open();
		int gold = GAMEDATA.GetGold();
		iAdBannerController.instance.dispatchEvent("interstitial_ad_did_load");
		Assert.Equal(gold + 100, GAMEDATA.GetGold());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DebugKeysPlayTheHerosClipsAndFreezeAndThawTheDragons()
	{
		using var game = Game.AtMenu();
		game.Run("click GameStart", "wait 3", "key 1", "wait 0.05");
		var player = (BattlePlayer)Object.FindObjectOfType(typeof(BattlePlayer));
		var hud = (Panel_GamePlayerIng)Object.FindObjectOfType(typeof(Panel_GamePlayerIng));
		// Key 1 starts the hero's attack clip together with the HUD's ice and rage start clips.
		Assert.True(player.PlayAni.IsPlaying("attack"));
		Assert.True(hud.ICEAni.ani.IsPlaying("ice_start") && hud.RaeAni.ani.IsPlaying("rage_start"));

		var manage = (BattleMosterManage)Object.FindObjectOfType(typeof(BattleMosterManage));
		// Follows the rightmost flying dragon. Speed measures how far it moves over 0.1 s of game
		// time, so ice should halve it and a thaw restore it.
		var dragon = manage.FlyMosterList.OrderByDescending(m => m.transform.localPosition.x).First();
		float Speed() { var from = dragon.transform.localPosition; game.Run("wait 0.1"); return (dragon.transform.localPosition - from).magnitude / 0.1f; }
		float normal = Speed();
		game.Run("key d");
		Assert.True(manage.State_ICE);
		Assert.Equal(normal / 2, Speed(), 2);
		game.Run("key f");
		Assert.False(manage.State_ICE);
		Assert.Equal(normal, Speed(), 2);
		// A second thaw while the dragons are not frozen must leave the speed unchanged, not raise
		// it again.
		game.Run("key f");
		Assert.Equal(normal, Speed(), 2);
		Assert.Empty(Engine.Errors);
	}
}
