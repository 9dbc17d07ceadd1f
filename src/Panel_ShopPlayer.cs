/*
 * Runs a shop panel with two tabs, guns and player skins, built from the AllDataGun and AllPlayer
 * arrays in GAMEDATA. Open wires the buttons and builds both grids, then shows the gun tab.
 * NoeBtnType records the active tab and decides whether the shared 购买 and 装备 buttons act on
 * SelectDataGun or SlectPlayerData. Picking an item previews it at once by writing it into
 * GAMEDATA and refreshing the BattleUI. Equip and EquipPlayerID keep the confirmed choice, which
 * Close writes back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
[System.Serializable]
public class Panel_ShopPlayer : Panel
{
	/// <summary>
	/// When true, Btn_Buy100 grants the gold directly instead of relying only on the store
	/// purchase.
	/// </summary>
	public bool BuyInPC = false;
	public HomeUIButton LastSelect;
	public HomeUIButton SelectObj;
	public DataGun SelectDataGun = new DataGun();
	/// <summary>
	/// Confirmed gun id. Close restores it, which undoes any preview that SetEquip did not confirm.
	/// </summary>
	public int Equip = 0;
	public UIGrid uigrid;
	/// <summary>
	/// List_2 index whose 装备 mark is shown. A value of -1 means no mark is shown yet, so SetEquip
	/// has nothing to clear.
	/// </summary>
	public int lastEquip = -1;
	/// <summary>
	/// Gun items in AllDataGun order. SetEquip indexes this list by gun id, so a gun's id must
	/// equal its position.
	/// </summary>
	public List<Transform> List_2 = new List<Transform>();
	/// <summary>
	/// Time of the last automatic shot. AutoFire compares it with timecd, the current random wait.
	/// </summary>
	public float firetimesave = 0f;
	public float timecd = 1;
	/// <summary>
	/// Active tab: 0 for guns and 1 for players. Btn_BUY, BtnEquip, coYIJIEBuy and BayCB_YIJIE all
	/// branch on this value.
	/// </summary>
	public int NoeBtnType = 0;
	public List<HomeUIButton> PlayerHome = new List<HomeUIButton>();
	public int LastEquipPlayer = 0;
	/// <summary>
	/// Confirmed player id, restored by Close in the same way as Equip.
	/// </summary>
	public int EquipPlayerID = 0;
	public int nowSelectPlayer = 0;
	public int LastSelectPlayer = 0;
	public DataPlayer SlectPlayerData;
	/// <summary>
	/// The pay callback is registered before any purchase can start. The gun list is built first,
	/// so Btn_EquipList reads a real SelectDataGun rather than the default instance.
	/// </summary>
	public override void Open()
	{
		if (GameValue.GetIsAndiord_YIJIE())
		{
			YiJiePay.GetYiJiePay().SetPayCB(new CompilerGenerated.StringCallable(this.BayCB_YIJIE));
		}
		EventDelegate.Add(this.HUB.GetHUB("购买").myUIButton.onClick, this.Btn_BUY);
		EventDelegate.Add(this.HUB.GetHUB("返回").myUIButton.onClick, this.Close);
		EventDelegate.Add(this.HUB.GetHUB("装备").myUIButton.onClick, this.BtnEquip);
		EventDelegate.Add(this.HUB.GetHUB("按钮_武器").myUIButton.onClick, this.Btn_EquipList);
		EventDelegate.Add(this.HUB.GetHUB("按钮_人物").myUIButton.onClick, this.Btn_PlayerList);
		this.HUB.GetHUB("金币不足").SetActive(false);
		this.IniList();
		this.IniPlayerList();
		this.firetimesave = UnityEngine.Time.time;
		this.Btn_EquipList();
	}

	/// <summary>
	/// Switches to the gun tab, then shows either buy or equip for the gun already selected there.
	/// </summary>
	public virtual void Btn_EquipList()
	{
		Music.Play_BtnClick();
		Music.Play_OpenGun();
		this.NoeBtnType = 0;
		this.HUB.GetHUB("武器列表").SetActive(true);
		this.HUB.GetHUB("人物列表").SetActive(false);
		this.HUB.GetHUB("按钮_武器").SetActive(false);
		this.HUB.GetHUB("按钮_人物").SetActive(true);
		bool owned = this.SelectDataGun.GetOwn();
		this.HUB.GetHUB("购买").SetActive(!owned);
		this.HUB.GetHUB("装备").SetActive(owned);
	}

	public virtual void Btn_PlayerList()
	{
		PhpManage.SetValueData("枪店按钮");
		Music.Play_BtnClick();
		Music.Play_OpenPlayer();
		this.NoeBtnType = 1;
		this.HUB.GetHUB("武器列表").SetActive(false);
		this.HUB.GetHUB("人物列表").SetActive(true);
		this.HUB.GetHUB("按钮_人物").SetActive(false);
		this.HUB.GetHUB("按钮_武器").SetActive(true);
		bool owned = this.SlectPlayerData.GetOwn();
		this.HUB.GetHUB("购买").SetActive(!owned);
		this.HUB.GetHUB("装备").SetActive(owned);
	}

	/// <summary>
	/// Fires only after more than timecd seconds have passed. For example, with firetimesave at 10
	/// and timecd at 1, the first shot comes after time 11.
	/// </summary>
	public virtual void AutoFire()
	{
		if ((UnityEngine.Time.time - this.firetimesave) <= this.timecd)
		{
			return;
		}
		// Each shot draws a new wait between 0.5 and 3 seconds.
		this.timecd = UnityEngine.Random.Range(0.5f, 3f);
		this.firetimesave = UnityEngine.Time.time;
		this.GetBUI().ShopToFire();
	}

	public virtual void Update()
	{
		this.AutoFire();
	}

	/// <summary>
	/// Creates one button per AllPlayer entry under the 人物List grid. It then marks and selects the
	/// equipped player.
	/// </summary>
	public virtual void IniPlayerList()
	{
		DataPlayer[] players = null;
		int count = default(int);
		players = GAMEDATA.GetPlayerData().AllPlayer;
		this.uigrid = this.HUB.GetHUB("人物List").myGrid;
		count = players.Length;
		int i = 0;
		for (; i < count; i++)
		{
			Transform item = null;
			HomeUIButton homeUIButton = null;
			item = GTool.addChild(GamePath.Path_2D_Item, "PlayerColorItem", this.uigrid.transform, 0f, this.GetBUI().GetPoolTR());
			item.name = "PlayerColorItem_" + i;
			// GTool.addChild is called again with a 1-based name and the new item as parent.
			GTool.addChild(GamePath.Path_2D_Item + "PlayerColorItem_" + (i + 1), item);
			homeUIButton = (HomeUIButton)item.GetComponent(typeof(HomeUIButton));
			bool owned = players[i].GetOwn();
			homeUIButton.GetHUB("价格").SetActive(!owned);
			this.PlayerHome.Add(homeUIButton);
			// For unowned players, the price label always ends as fixed text with a matching
			// sprite, both chosen by GetIsAndiord_YIJIE.
			if (!owned)
			{
				homeUIButton.GetHUB("价格").SetUILabel(players[i].GetSell());
				if (GameValue.GetIsAndiord_YIJIE())
				{
					homeUIButton.GetHUB("价格").SetUILabel("2");
					homeUIButton.GetHUB("价格").SetUISprite("panel_16");
				}
				else
				{
					homeUIButton.GetHUB("价格").SetUISprite("panel_15");
					homeUIButton.GetHUB("价格").SetUILabel("100");
				}
			}
			homeUIButton.GetHUB("装备").SetActive(false);
			homeUIButton.GetHUB("选中").SetActive(false);
			Btn_Item btn_Item = (Btn_Item)item.GetComponent(typeof(Btn_Item));
			// Each row passes its index i, which Btn_PlayerColor uses to index PlayerHome and
			// AllPlayer.
			btn_Item.SetBtn(0, i, new CompilerGenerated.BtnItemDataCallable(this.Btn_PlayerColor), item.gameObject);
		}
		// This runs only after the loop, because both calls index PlayerHome by the equipped id.
		this.SetEquipPlayer();
		BtnItemData btnItemData = new BtnItemData();
		btnItemData.id = GAMEDATA.GetEquipPlayerID();
		btnItemData.obj = this.PlayerHome[btnItemData.id].gameObject;
		this.Btn_PlayerColor(btnItemData);
		this.EquipPlayerID = GAMEDATA.GetEquipPlayerID();
	}

	public virtual void SetHUBSelectShow(HomeUIButton hub)
	{
		hub.GetHUB("选中");
	}

	public virtual void SetHUBSelectHide(HomeUIButton hub)
	{
	}

	/// <summary>
	/// Moves the 选中 mark from LastSelectPlayer to the clicked row and loads that player's data. It
	/// then previews the player even if it is not owned, so Close must revert it unless it was
	/// confirmed.
	/// </summary>
	public virtual void Btn_PlayerColor(BtnItemData data)
	{
		Music.Play_BtnClick();
		this.nowSelectPlayer = data.id;
		this.PlayerHome[this.LastSelectPlayer].GetHUB("选中").SetActive(false);
		this.PlayerHome[this.nowSelectPlayer].GetHUB("选中").SetActive(true);
		this.LastSelectPlayer = this.nowSelectPlayer;
		this.SlectPlayerData = GAMEDATA.GetPlayerData().AllPlayer[this.nowSelectPlayer];
		bool owned = this.SlectPlayerData.GetOwn();
		this.HUB.GetHUB("购买").SetActive(!owned);
		this.HUB.GetHUB("装备").SetActive(owned);
		GAMEDATA.SetEquipPlayer(this.nowSelectPlayer);
		this.GetBUI().EquipPlayer();
		this.GetBUI().Player.coPlayAni("attack");
	}

	public virtual void SetEquipPlayer()
	{
		this.PlayerHome[this.LastEquipPlayer].GetHUB("装备").SetActive(false);
		this.PlayerHome[GAMEDATA.GetEquipPlayerID()].GetHUB("装备").SetActive(true);
		this.LastEquipPlayer = GAMEDATA.GetEquipPlayerID();
	}

	/// <summary>
	/// Builds the gun grid, then marks and selects the equipped gun as if it had been clicked.
	/// </summary>
	public virtual void IniList()
	{
		DataGun[] guns = null;
		int count = default(int);
		HomeUIButton homeUIButton = null;
		guns = GAMEDATA.GetPlayerData().AllDataGun;
		count = guns.Length;
		this.uigrid = this.HUB.GetHUB("List").myGrid;
		int i = 0;
		for (; i < count; i++)
		{
			Transform item = GTool.addChild(GamePath.Path_2D_Item, "GunItem_" + (i + 1), this.uigrid.transform, 0f, this.GetBUI().GetPoolTR());
			this.List_2.Add(item);
			homeUIButton = (HomeUIButton)item.GetComponent(typeof(HomeUIButton));
			homeUIButton.GetHUB("售价").SetActive(!guns[i].GetOwn());
			homeUIButton.GetHUB("选中").SetActive(false);
			homeUIButton.GetHUB("子弹数量").SetUILabel(guns[i].GetFireValue());
			homeUIButton.GetHUB("售价").SetUILabel(guns[i].GetSell());
			homeUIButton.GetHUB("装备").SetActive(false);
			Btn_Item btn_Item = (Btn_Item)item.GetComponent(typeof(Btn_Item));
			btn_Item.SetBtn(0, i, new CompilerGenerated.BtnItemDataCallable(this.BtnItem), item.gameObject);
		}
		// Asks the grid to lay out the newly added items.
		this.uigrid.repositionNow = true;
		this.SetEquip(GAMEDATA.GetEquipGunID());
		BtnItemData btnItemData = new BtnItemData();
		btnItemData.id = GAMEDATA.GetEquipGunID();
		btnItemData.obj = this.List_2[btnItemData.id].gameObject;
		this.BtnItem(btnItemData);
		this.Equip = GAMEDATA.GetEquipGunID();
	}

	/// <summary>
	/// EquipPlayerID is read from GAMEDATA, which the preceding selection has already set to this
	/// player.
	/// </summary>
	public virtual void SetEquipPlayer(int id)
	{
		if (this.LastEquipPlayer != -1)
		{
			this.PlayerHome[this.LastEquipPlayer].GetHUB("装备").SetActive(false);
		}
		this.PlayerHome[id].GetHUB("装备").SetActive(true);
		this.LastEquipPlayer = id;
		this.EquipPlayerID = GAMEDATA.GetEquipPlayerID();
	}

	/// <summary>
	/// Moves the 装备 mark to the selected gun. Because BtnItem already wrote the preview into
	/// GAMEDATA, Equip now confirms it.
	/// </summary>
	public virtual void SetEquip(int id)
	{
		if (this.lastEquip != -1)
		{
			((HomeUIButton)this.List_2[this.lastEquip].GetComponent(typeof(HomeUIButton))).GetHUB("装备").SetActive(false);
		}
		((HomeUIButton)this.List_2[id].GetComponent(typeof(HomeUIButton))).GetHUB("装备").SetActive(true);
		this.lastEquip = id;
		this.Equip = GAMEDATA.GetEquipGunID();
	}

	/// <summary>
	/// Confirms the selected item of the active tab.
	/// </summary>
	public virtual void BtnEquip()
	{
		Music.Play_BtnClick();
		if (this.NoeBtnType == 0)
		{
			this.SetEquip(this.SelectDataGun.id);
		}
		else
		{
			this.SetEquipPlayer(this.SlectPlayerData.id);
		}
	}

	/// <summary>
	/// Moves the 选中 mark, then shows buy or equip depending on ownership.
	/// </summary>
	public virtual void BtnItem(BtnItemData data)
	{
		Music.Play_BtnClick();
		if (this.LastSelect)
		{
			this.LastSelect.GetHUB("选中").SetActive(false);
		}
		this.SelectObj = (HomeUIButton)data.obj.GetComponent(typeof(HomeUIButton));
		this.SelectObj.GetHUB("选中").SetActive(true);
		this.LastSelect = this.SelectObj;
		this.SelectDataGun = GAMEDATA.GetPlayerData().AllDataGun[data.id];
		bool owned = this.SelectDataGun.GetOwn();
		this.HUB.GetHUB("购买").SetActive(!owned);
		this.HUB.GetHUB("装备").SetActive(owned);
		// Preview only. Close reverts this gun unless SetEquip confirms it first.
		GAMEDATA.SetEquipGun(this.SelectDataGun.id);
		this.GetBUI().EquipGun();
        // Each click starts a new watcher, and older watchers stop once their object is no longer
        // selected.
        StartCoroutine_Auto(this.SetJinBiBuZhu(owned, data.obj));	
	}
	
	/// <summary>
	/// Runs once per frame while the item was unowned at the click and is still selected. It ends,
	/// hiding the label, as soon as either condition fails.
	/// </summary>
	public virtual IEnumerator SetJinBiBuZhu(bool @bool, GameObject obj)
	{
		while (true)
		{
			if (!@bool && this.SelectObj.gameObject == obj)
			{
				// For example, with 80 gold and a price of 100 the warning shows. It hides once
				// the gun is bought.
				this.HUB.GetHUB("金币不足").SetActive(!this.SelectDataGun.GetOwn() && GAMEDATA.GetGold() < this.SelectDataGun.GetSell());
				yield return 1;
			}
			else
			{
				this.HUB.GetHUB("金币不足").SetActive(false);
				yield break;
			}
		}
	}

	public virtual void OnGUI()
	{
	}

	/// <summary>
	/// For guns, gold is tried first, then the alternate payment path, then the Panel_Shop popup.
	/// </summary>
	public virtual void Btn_BUY()
	{
		Music.Play_BtnClick();
		if (this.NoeBtnType == 0)
		{
			// Buying a gun priced 100 with 150 gold leaves 50 gold.
			if (GAMEDATA.GetGold() >= this.SelectDataGun.GetSell())
			{
				PhpManage.SetValueData("枪" + this.SelectDataGun.id + "_金币");
				this.BtnBuy();
				this.HUB.GetHUB("购买").SetActive(false);
				this.HUB.GetHUB("装备").SetActive(true);
			}
			else if (GameValue.GetIsAndiord_YIJIE())
			{
				coYIJIEBuy();
			}
			else
			{
				base.GetUI().IniPanel_UpPop("Panel_Shop");
			}
		}
		else if (GameValue.GetIsAndiord_YIJIE())
		{
			coYIJIEBuy();
		}
		else if (GAMEDATA.GetGold() >= this.SlectPlayerData.GetSell())
		{
			GAMEDATA.AddGold(-1 * this.SlectPlayerData.GetSell());
			GAMEDATA.BuyPlayer(this.SlectPlayerData);
			this.SetEquipPlayer(this.SlectPlayerData.id);
			this.PlayerHome[this.SlectPlayerData.id].GetHUB("价格").SetActive(false);
			this.HUB.GetHUB("购买").SetActive(false);
			this.HUB.GetHUB("装备").SetActive(true);
		}
		else
		{
			base.GetUI().IniPanel_UpPop("Panel_Shop");
		}
	}

	/// <summary>
	/// The payment result arrives later in BayCB_YIJIE, which acts on whatever tab and selection
	/// are current at that time.
	/// </summary>
	public virtual void coYIJIEBuy()
	{
		if (this.NoeBtnType == 0)
		{
			if (this.SelectDataGun.GetSell_YiJie() == 0)
			{
				coShowNoGold();
			}
			else
			{
				// Guns with a nonzero alternate price are sent to Pay; a price of 0 goes to
				// coShowNoGold instead.
				YiJiePay.GetYiJiePay().Pay(this.SelectDataGun.GetSell_YiJie());
			}
		}
		else
		{
			YiJiePay.GetYiJiePay().Pay(this.SlectPlayerData.GetSell_YiJie());
		}
	}

	public virtual void coShowNoGold()
	{
	}

	/// <summary>
	/// Only a result whose text equals "0" grants and equips the item. Any other result changes
	/// nothing.
	/// </summary>
	public virtual void BayCB_YIJIE(string Str)
	{
		JSON.JSONNode jSONNode = null;
		jSONNode = JsonRead.JsonParse(Str);
		string text = jSONNode["result"].ToString();
		if (text == "0")
		{
			if (this.NoeBtnType == 0)
			{
				PhpManage.SetValueData("枪" + this.SelectDataGun.id + "_付费");
				GAMEDATA.BuyGun(this.SelectDataGun);
				this.SetEquip(this.SelectDataGun.id);
				this.SelectObj.GetHUB("售价").SetActive(false);
				this.HUB.GetHUB("购买").SetActive(false);
				this.HUB.GetHUB("装备").SetActive(true);
			}
			else
			{
				GAMEDATA.BuyPlayer(this.SlectPlayerData);
				this.SetEquipPlayer(this.SlectPlayerData.id);
				this.PlayerHome[this.SlectPlayerData.id].GetHUB("价格").SetActive(false);
				this.HUB.GetHUB("购买").SetActive(false);
				this.HUB.GetHUB("装备").SetActive(true);
			}
		}
	}

	/// <summary>
	/// Restores the confirmed gun and player, so unconfirmed previews are dropped before returning
	/// to Panel_GameMain.
	/// </summary>
	public override void Close()
	{
		Music.Play_BtnClick();
		GAMEDATA.SetEquipGun(this.Equip);
		GAMEDATA.SetEquipPlayer(this.EquipPlayerID);
		this.GetBUI().EquipGun();
		this.GetBUI().EquipPlayer();
		base.GetUI().IniPanel_Middle("Panel_GameMain");
		base.Close();
	}

	/// <summary>
	/// Deducts the price before recording ownership, then equips the gun and hides its price.
	/// </summary>
	public virtual void BtnBuy()
	{
		GAMEDATA.AddGold(-1 * this.SelectDataGun.GetSell());
		GAMEDATA.BuyGun(this.SelectDataGun);
		this.SetEquip(this.SelectDataGun.id);
		this.SelectObj.GetHUB("售价").SetActive(false);
	}

	/// <summary>
	/// The as cast returns null when the panel's UI is not a BattleUI.
	/// </summary>
	public BattleUI GetBUI()
	{
		return base.GetUI() as BattleUI;
	}
    /// <summary>
    /// Starts a store purchase of Gold_1. With BuyInPC set, it also adds the gold at once through
    /// case 0.
    /// </summary>
    public virtual void Btn_Buy100()
    {
        Shop.buyItem(Shop.Gold_1);
       
        if (BuyInPC)
        {
            Btn_BuyCB(0);
        }
      
        
    }
    public virtual void Btn_Buy1000()
    {
        Shop.buyItem(Shop.Gold_2);
    }
    /// <summary>
    /// Id 0 adds 100 gold and id 1 adds 1000. Any other id adds nothing.
    /// </summary>
    public virtual void Btn_BuyCB( int id)
    {
   
        switch (id)
        {
            case 0:
                GAMEDATA.AddGold(100);
                break;
            case 1:
                GAMEDATA.AddGold(1000);
                break;
        }
    }
}
