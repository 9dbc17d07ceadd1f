/*
 * A static front over one shared PlayerData. Every member reaches the data through GetPlayerData,
 * so no start-up call is needed before use. The music and BGM volume setters pass the value both
 * to the data and to Music without calling SavePlayerData themselves. Their values are written out
 * by the next member that saves, since saving always writes the whole object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The saved PlayerData behind static calls. It is loaded on first use; every change is saved at
/// once, and gold changes are reported to the listeners.
/// </summary>
public static class GAMEDATA
{
	/// <summary>
	/// The key under which SaveData stores and loads the whole PlayerData; changing it leaves
	/// earlier saves unread.
	/// </summary>
	const string SaveKey = "PlayerData";
	static PlayerData playerData;
	/// <summary>
	/// A multicast delegate of gold listeners; it is null when none is registered, hence the check
	/// before invoking.
	/// </summary>
	static Action GoldChangeCB;

	public static PlayerData GetPlayerData() {
		if (playerData == null) playerData = SaveData.Load<PlayerData>(SaveKey);
		return playerData;
	}

	public static void SavePlayerData() {
		// Writes the whole object, so one call also stores any earlier unsaved change such as the
		// volume settings.
		GetPlayerData().Save(SaveKey);
	}

	public static int GetGold() { return GetPlayerData().GetGold(); }

	public static int GetGold(int value) { return GetGold(); }

	/// <summary>A negative value spends gold.</summary>
	public static void AddGold(int value) {
		// The data is saved before the listeners run, so a listener that reads GetGold sees the
		// new total already stored.
		GetPlayerData().AddGold(value);
		SavePlayerData();
		if (GoldChangeCB != null) GoldChangeCB();
	}

	/// <summary>
	/// Adding the same callback twice makes it run twice per change, and AccGoldChangeCB removes
	/// one instance at a time.
	/// </summary>
	public static void AddGoldChangeCB(Action cb) { GoldChangeCB += cb; }

	public static void AccGoldChangeCB(Action cb) { GoldChangeCB -= cb; }

	public static int GetScore() { return GetPlayerData().GetScore(); }

	public static void AddScore(int value) {
		GetPlayerData().AddScore(value);
		SavePlayerData();
	}

	public static int GetAddCombo() { return GetPlayerData().GetAddCombo(); }

	public static DataGun GetEquipGun() { return GetPlayerData().GetEquipGun(); }

	public static int GetEquipGunID() { return GetPlayerData().GetEquipGunID(); }

	public static void SetEquipGun(int id) {
		GetPlayerData().SetEquipGun(id);
		SavePlayerData();
	}

	public static DataPlayer GetEquipPlayer() { return GetPlayerData().GetEquipPlayer(); }

	public static int GetEquipPlayerID() { return GetPlayerData().GetEquipPlayerID(); }

	public static void SetEquipPlayer(int id) {
		GetPlayerData().SetEquipPlayer(id);
		SavePlayerData();
	}

	public static bool GetEquipIsOwn(int id) { return GetPlayerData().GetEquipIsOwn(id); }

	public static void BuyGun(DataGun gun) {
		GetPlayerData().BuyGun(gun);
		SavePlayerData();
	}

	public static void BuyPlayer(DataPlayer player) {
		GetPlayerData().BuyPlayer(player);
		SavePlayerData();
	}

	public static void BuyBrid(DataBird bird) {
		GetPlayerData().BuyBrid(bird);
		SavePlayerData();
	}

	/// <summary>A dragon group is now owned whole: its combo bonus is part of the saved data.</summary>
	public static void JiQiBird(int type) {
		SavePlayerData();
	}

	/// <summary>Hands both spawn lists on to GameValue, which the dragons are picked from.</summary>
	public static List<BirdIniData> GetFightBirdList() {
		// Each call also replaces GameValue's spawn lists, so calling it before a fight sets them
		// up. The fight list is fetched once and is both passed on and returned.
		List<BirdIniData> list = GetPlayerData().GetFightBirdList();
		GameValue.SetBirdIniList(list);
		GameValue.SetDefaultBirdList(GetPlayerData().GetDefaultBirdList());
		return list;
	}

	public static float GetMusicValue() { return GetPlayerData().GetMusicValue(); }

	public static void SetMusicValue(float value) {
		GetPlayerData().SetMusicValue(value);
		Music.SetMusicValue(value);
	}

	public static float GetBGMValue() { return GetPlayerData().GetBGMValue(); }

	public static void SetBGMValue(float value) {
		GetPlayerData().SetBGMValue(value);
		Music.SetBGMValue(value);
	}

	public static void StopBGM() { Music.StopBGM(); }

	public static void RefreshBGM() { Music.RefreshBGM(); }

	public static bool GetDobuldGold() { return GetPlayerData().DobuldGold; }

	/// <summary>
	/// Only ever sets the flag to true; no member here clears it.
	/// </summary>
	public static void SetDobuleGold() {
		GetPlayerData().DobuldGold = true;
		SavePlayerData();
	}

	public static bool GetRemoveAtIAD() { return GetPlayerData().RemmoveAtIAD; }

	public static void SetRemoveAtIAD() {
		GetPlayerData().RemmoveAtIAD = true;
		SavePlayerData();
	}

	public static bool GetIsFenXiang() { return GetPlayerData().GetIsFenXiang(); }

	public static void SetIsFenXiang() {
		GetPlayerData().SetIsFenXiang();
		SavePlayerData();
	}
}
