/*
 * Buys guns, heroes and dragons through the shop panels, with gold added straight to GAMEDATA. It
 * then checks the gold left, the owned flags, the equipped gun and hero, and what the next round
 * starts with. Tests that open a second Game on the first one's DataDir show that those choices
 * are saved. Flies polls a running round for a given dragon model, which is how owned dragons are
 * shown joining the flight.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class ShopTests
{
	static BattleUI UI => (BattleUI)Object.FindObjectOfType(typeof(BattleUI));
	/// <summary>
	/// Read on each use, so it follows the save the current game has loaded.
	/// </summary>
	static PlayerData Data => GAMEDATA.GetPlayerData();

	/// <summary>Lets the round run a second at a time until a dragon of the given models flies.</summary>
	static bool Flies(Game game, params string[] models)
	{
		// Each model tried runs its own one-second wait, so one pass advances the round by up to
		// as many seconds as there are models, over at most 30 passes.
		for (int s = 0; s < 30; s++)
			if (models.Any(m => game.Run("wait 1", "show").Contains("dragon " + m + " Fly"))) return true;
		return false;
	}

	[Fact]
	public void GunShopBuysAGunAndAHeroThatTheNextRoundPlaysWith()
	{
		string dir;
		using (var game = Game.AtMenu())
		{
			dir = game.DataDir;
			GAMEDATA.AddGold(450);
			string shop = game.Run("click 枪店", "wait 1", "show");
			Assert.Contains("panels: Panel_BG, Panel_PlayerData, Panel_ShopPlayer", shop);
			Assert.Contains("label 售价: 300", shop);
			Assert.Contains("label 子弹数量: 60", shop);
			Assert.Contains("fire_gun_1", game.Run("wait 3", "show"));
			string preview = game.Run("click GunItem_2", "show");
			Assert.Contains("sprite 枪: gun_2", preview);
			Assert.Contains("购买, 按钮_人物", preview);
			// 450 gold less the 300 price leaves 150, and 购买 turns into 装备.
			string bought = game.Run("click 购买", "wait 0.1", "show");
			Assert.Contains("label 金币: 150", bought);
			Assert.DoesNotContain("label 售价: 300", bought);
			Assert.Contains("装备, 按钮_人物", bought);
			Assert.True(Data.AllDataGun[1].GetOwn());

			string heroes = game.Run("click 按钮_人物", "click PlayerColorItem_1", "show");
			Assert.Contains("PlayerColorItem_0, PlayerColorItem_1, 购买", heroes);
			Assert.Equal("Hero_2", UI.Player.PlayerMode.name);
			// The hero costs 100, leaving 50.
			game.Run("click 购买", "wait 0.1");
			Assert.Equal(50, GAMEDATA.GetGold());
			Assert.True(Data.AllPlayer[1].GetOwn());

			// The bought gun and hero carry into the round: it starts with 45 shots and fires
			// fire_gun_2.
			string round = game.Run("click 返回", "wait 1", "click GameStart", "wait 2", "show");
			Assert.Contains("label 子弹: 45", round);
			Assert.Equal("Hero_2", UI.Player.PlayerMode.name);
			Assert.Contains("fire_gun_2", game.Run("tap", "show"));
			Assert.Empty(Engine.Errors);
		}
		using (var again = new Game(dir))
		{
			again.Run("wait 6");
			Assert.Equal(50, GAMEDATA.GetGold());
			Assert.Equal(1, GAMEDATA.GetEquipGunID());
			Assert.Equal("Hero_2", UI.Player.PlayerMode.name);
			Assert.Contains("label 子弹: 45", again.Run("click GameStart", "wait 2", "show"));
		}
	}

	[Fact]
	public void DragonShopBuysThroughThePopupAndAWholeGroupRaisesTheStartingCombo()
	{
		string dir;
		using (var game = Game.AtMenu())
		{
			dir = game.DataDir;
			GAMEDATA.AddGold(900);
			string shop = game.Run("click 龙店", "wait 1", "show");
			Assert.Contains("label bird_name: 火龙家族", shop);
			Assert.Contains("label 价格: 600", shop);
			Assert.Contains("label Commbi: 0", shop);
			Assert.DoesNotContain("dragon_ice", shop);

			string pop = game.Run("click Bird_Item 8", "wait 0.1", "show");
			Assert.Contains("Panel_ShopBuyPop", pop);
			Assert.Contains("label Label: 是否购买这条龙？", pop);
			Assert.Equal("dragon_5", ((Panel_ShopBuyPop)UI.Panel_UpPop).SellObj.name);
			// 900 less 200 for dragon_5 leaves 700; one dragon of the group does not yet raise
			// Commbi.
			string one = game.Run("click Btn_Yes", "wait 0.1", "show");
			Assert.DoesNotContain("Panel_ShopBuyPop", one);
			Assert.Equal(700, GAMEDATA.GetGold());
			Assert.True(Data.AllDataBirdS[2].DataBirdS[1].GetOwn());
			Assert.Contains("label Commbi: 0", one);

			// The second dragon costs 600, leaving 100, and owning the whole group raises Commbi
			// to 2 and the starting combo with it.
			string whole = game.Run("click Bird_Item 9", "click Btn_Yes", "wait 0.1", "show");
			Assert.Equal(100, GAMEDATA.GetGold());
			Assert.Contains("label Commbi: 2", whole);
			Assert.Contains("label bird_name: 火龙家族\n  label Own: 已拥有", whole.Replace("\r", ""));

			string round = game.Run("click 返回", "wait 1", "click GameStart", "wait 1", "show");
			Assert.Contains("label 连击: 2", round);
			Assert.True(Flies(game, "dragon_5", "dragon_6"));
			Assert.Empty(Engine.Errors);
		}
		using (var again = new Game(dir))
		{
			again.Run("wait 6");
			Assert.Equal(2, GAMEDATA.GetAddCombo());
			Assert.Contains("label 连击: 2", again.Run("click GameStart", "wait 1", "show"));
			Assert.True(Flies(again, "dragon_5", "dragon_6"));
		}
	}

	[Fact]
	public void WithoutEnoughGoldNothingIsTakenInEitherShop()
	{
		using var game = Game.AtMenu();
		GAMEDATA.AddGold(50);
		// With 50 gold the gun and hero purchases leave Panel_Shop open and nothing owned.
		string gun = game.Run("click 枪店", "wait 1", "click GunItem_2", "click 购买", "wait 0.1", "show");
		Assert.Contains("Panel_Shop\n", gun.Replace("\r", ""));
		Assert.False(Data.AllDataGun[1].GetOwn());
		string hero = game.Run("click 返回", "click 按钮_人物", "click PlayerColorItem_1", "click 购买", "wait 0.1", "show");
		Assert.Contains("Panel_Shop\n", hero.Replace("\r", ""));
		Assert.False(Data.AllPlayer[1].GetOwn());
		game.Run("click 返回", "click 返回", "wait 1");
		Assert.Equal(0, GAMEDATA.GetEquipGunID());
		Assert.Equal("Hero_1", UI.Player.PlayerMode.name);

		string pop = game.Run("click 龙店", "wait 1", "click Bird_Item 8", "wait 0.1", "show");
		// For the dragon the popup offers gold for money instead; Btn_Yes only sends a buyProduct
		// for Shop.Gold_1, which is not paid.
		Assert.Contains("label 现金价格: 你没有足够的钱,是否花费6元购买10000金币？", pop);
		Assert.DoesNotContain("是否购买这条龙", pop);
		game.Run("click Btn_Yes", "wait 1");
		Assert.Contains("buyProduct " + Shop.Gold_1, IOSInAppPurchaseManager.Requests);
		Assert.False(Data.AllDataBirdS[2].DataBirdS[1].GetOwn());
		Assert.DoesNotContain("Panel_ShopBuyPop", game.Run("click Btn_No", "wait 0.1", "show"));
		Assert.Equal(50, GAMEDATA.GetGold());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheEquippedGunAndHeroAreAlwaysOwnedOnes()
	{
		string dir;
		using (var game = Game.AtMenu())
		{
			dir = game.DataDir;
			GAMEDATA.AddGold(300);
			// 300 gold buys only GunItem_2; clicking the unowned items before leaving still leaves
			// gun 1 equipped.
			game.Run("click 枪店", "wait 1", "click GunItem_2", "click 购买", "click GunItem_1", "click GunItem_3", "click 返回", "wait 1");
			Assert.Equal(1, GAMEDATA.GetEquipGunID());
			Assert.Equal("gun_2", UI.Player.PlayerHub.GetHUB("枪").myUISprite.spriteName);
			game.Run("click 枪店", "wait 1", "click GunItem_1", "click 装备", "click 返回", "wait 1");
			Assert.Equal(0, GAMEDATA.GetEquipGunID());
			// Previewed, not bought, and the game ends in the shop: the save holds unowned items.
			game.Run("click 枪店", "wait 1", "click GunItem_3", "click 按钮_人物", "click PlayerColorItem_1");
			// Previewing gun 3 sets it as equipped in the data at once.
			Assert.Equal(2, GAMEDATA.GetEquipGunID());
			Assert.Empty(Engine.Errors);
		}
		using (var again = new Game(dir))
		{
			again.Run("wait 6");
			// On reload the unowned previews fall back to gun 0 and Hero_1.
			Assert.Equal(0, GAMEDATA.GetEquipGunID());
			Assert.Equal("Hero_1", UI.Player.PlayerMode.name);
			Assert.Contains("label 子弹: 30", again.Run("click GameStart", "wait 2", "show"));
		}
	}

	[Fact]
	public void TheNotEnoughGoldNoteShowsOnlyForAGunThePlayerCannotBuy()
	{
		using var game = Game.AtMenu();
		GAMEDATA.AddGold(100);
		Assert.DoesNotContain("金币不足", game.Run("click 枪店", "wait 1", "show"));
		Assert.DoesNotContain("金币不足", game.Run("click GunItem_2", "wait 0.1", "click GunItem_1", "wait 0.1", "show"));
		// With 100 gold only GunItem_3 shows 金币不足, and adding 2000 clears it without another
		// click.
		Assert.Contains("label 金币不足", game.Run("click GunItem_3", "wait 0.1", "show"));
		GAMEDATA.AddGold(2000);
		Assert.DoesNotContain("金币不足", game.Run("wait 0.1", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABoughtHeroShowsEquipNotBuy()
	{
		using var game = Game.AtMenu();
		GAMEDATA.AddGold(250);
		string bought = game.Run("click 枪店", "wait 1", "click 按钮_人物", "click PlayerColorItem_1", "click 购买", "wait 0.1", "show");
		Assert.True(Data.AllPlayer[1].GetOwn());
		Assert.Contains("PlayerColorItem_1, 装备, 按钮_武器", bought);
		// 250 less the hero's 100 leaves 150.
		Assert.Equal(150, GAMEDATA.GetGold());
		Assert.Empty(Engine.Errors);
	}
}
