/*
 * Holds game-wide static settings and counters. Most getters read a value from GAMESET or GameJson
 * on the first call, cache it in a static field and return the cached value after that.
 * GetChuXiaoID starts a chain of three PhpManage posts, and their callbacks fill chuxiaoID,
 * ShowAdmob and DownURL one after another. GetBirdIniData picks each spawned bird from weighted
 * effect slots or from the two lists given to SetBirdIniList and SetDefaultBirdList. It uses the
 * boom, ice and rage counters, which RageStart and RageEnd also change. Other members track revive
 * counts, spawn counters and the global time scale.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections.Generic;
public static class GameValue {
	/// <summary>
	/// isOpenIad is an int flag that becomes 1 once ISOpenIAD has been read, so a false setting is
	/// cached as well as a true one.
	/// </summary>
	[System.NonSerialized]
	public static int isOpenIad;
	[System.NonSerialized]
	public static bool ISOpenIAD;
	[System.NonSerialized]
	public static string DownURL;
	[System.NonSerialized]
	public static bool ShowAdmob;
	[System.NonSerialized]
	public static int isOpenPaiHang;
	[System.NonSerialized]
	public static bool ISOpenPaiHang;
	[System.NonSerialized]
	public static int isOpenChengJiu;
	[System.NonSerialized]
	public static bool ISOpenChengJiu;
	/// <summary>
	/// -1 means no reply has arrived yet, or the ChuXiao request got a null reply.
	/// </summary>
	[System.NonSerialized]
	public static int chuxiaoID = -1;
	[System.NonSerialized]
	public static int GoldScore;
	[System.NonSerialized]
	public static int birdValue;
	[System.NonSerialized]
	public static int ScreenWidth;
	[System.NonSerialized]
	private static float FirstRefreshSpeed;
	[System.NonSerialized]
	private static float FirstMoveSpeed_A;
	[System.NonSerialized]
	private static float FirstMoveSpeed_Max;
	[System.NonSerialized]
	private static float FirstMoveSpeed_Min;
	[System.NonSerialized]
	private static int birdMinY;
	[System.NonSerialized]
	private static int birdMaxY;
	[System.NonSerialized]
	private static float FireMoveTime;
	[System.NonSerialized]
	private static float[] BirdEffect;
	[System.NonSerialized]
	private static float[] BirdIni;
	[System.NonSerialized]
	private static float[] BirdUnBoom;
	[System.NonSerialized]
	private static float MoveBackTime;
	[System.NonSerialized]
	private static float TouKuiFlyTime;
	[System.NonSerialized]
	private static int TimeRage;
	[System.NonSerialized]
	private static int TimeICE;
	[System.NonSerialized]
	private static float ICESpeed;
	[System.NonSerialized]
	public static float ScreenBuffSpeed;
	[System.NonSerialized]
	public static float GameBuffSpeed;
	[System.NonSerialized]
	private static float RefreshBridTimeMin;
	[System.NonSerialized]
	private static float RefreshBridTimeGuDingDowm;
	[System.NonSerialized]
	private static float RefreshBridTimeBoDong;
	[System.NonSerialized]
	private static float PowNewMoster;
	[System.NonSerialized]
	private static float GameNewBirdTime;
	[System.NonSerialized]
	public static List<BirdIniData> BirdIniList;
	[System.NonSerialized]
	public static List<BirdIniData> DefaultBirdList;
	[System.NonSerialized]
	public static List<BirdIniData> EffectIni;
	[System.NonSerialized]
	public static float Bird_Gailv_Boom;
	[System.NonSerialized]
	public static float Bird_Gailv_ICE;
	[System.NonSerialized]
	public static float Bird_Gailv_Rage;
	[System.NonSerialized]
	public static int RageEndToBoom;
	[System.NonSerialized]
	public static float Bird_Default;
	[System.NonSerialized]
	public static int isBoom;
	[System.NonSerialized]
	public static bool isRageing;
	[System.NonSerialized]
	public static bool isICE;
	[System.NonSerialized]
	public static float RageValue;
	[System.NonSerialized]
	public static int nextrageNum;
	[System.NonSerialized]
	public static int nexticeNum;
	[System.NonSerialized]
	public static int NewBirdNum;
	[System.NonSerialized]
	public static int RageEndToBoomJianGe;
	[System.NonSerialized]
	public static float YieldToRageEnd;
	[System.NonSerialized]
	public static float RageValueDowm;
	[System.NonSerialized]
	public static int RageJianGe;
	[System.NonSerialized]
	public static int ICEJianGe;
	[System.NonSerialized]
	public static int BirdDanYao;
	[System.NonSerialized]
	public static int BirdJiaGe;
	[System.NonSerialized]
	public static int playinPC;
	[System.NonSerialized]
	public static CallBack TimeScaleChange = new CallBack();
	[System.NonSerialized]
	public static int FuHuoCiShu;
	/// <summary>
	/// Reads the ad switch only once, because isOpenIad marks it as loaded whatever its value;
	/// GetPaiHang and GetChengJiu follow the same pattern with their own flags.
	/// </summary>
	public static bool GetIAD ()
	{
		if (GameValue.isOpenIad == 0) {
			GameValue.isOpenIad = 1;
			GameValue.ISOpenIAD = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean (GAMESET.GetValue (@"游戏设置", @"广告"));
		}
		return GameValue.ISOpenIAD;
	}
	
	public static string GetDownURL ()
	{
		return GameValue.DownURL;
	}
	
	/// <summary>
	/// Last callback of the GetChuXiaoID chain; a null reply leaves DownURL unchanged, and it stays
	/// null until a reply arrives.
	/// </summary>
	public static void SetDownURL (JSON.JSONNode str)
	{
		if (str == null) {
			UnityEngine.Debug.Log ("str[key] == null");
		} else {
			GameValue.DownURL = str["key"].ToString ();
		}
	}
	
	public static int GetChuXiao ()
	{
		return GameValue.chuxiaoID;
	}
	
	/// <summary>
	/// Posts ChuXiao now; SetChuXiaoID then posts Admob and SetAdmob posts DownURL. Each request
	/// goes out only after the previous callback has run, even when that reply was null.
	/// </summary>
	public static void GetChuXiaoID ()
	{
		PhpManage.GetThis ().Getdata_Post ("ChuXiao", new CompilerGenerated.JSONNodeCallable(GameValue.SetChuXiaoID));
	}
	
	public static void SetChuXiaoID (JSON.JSONNode str)
	{
		if (str == null) {
			UnityEngine.Debug.Log ("str[key] == null");
			// A null reply resets the ID to -1, the value it starts with.
			GameValue.chuxiaoID = -1;
		} else {
			GameValue.chuxiaoID = str["key"].AsInt;
		}
		PhpManage.GetThis ().Getdata_Post ("Admob", new CompilerGenerated.JSONNodeCallable(GameValue.SetAdmob));
	}
	
	public static void SetAdmob (JSON.JSONNode str)
	{
		if (str == null) {
			UnityEngine.Debug.Log ("str[key] == null");
		} else if (str["key"].AsInt == 1) {
			GameValue.ShowAdmob = true;
		}
		PhpManage.GetThis ().Getdata_Post ("DownURL", new CompilerGenerated.JSONNodeCallable(GameValue.SetDownURL));
	}
	
	public static bool GetPaiHang ()
	{
		if (GameValue.isOpenPaiHang == 0) {
			GameValue.isOpenPaiHang = 1;
			GameValue.ISOpenPaiHang = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean (GAMESET.GetValue (@"游戏设置", @"排行榜"));
		}
		return GameValue.ISOpenPaiHang;
	}
	
	public static bool GetChengJiu ()
	{
		if (GameValue.isOpenChengJiu == 0) {
			GameValue.isOpenChengJiu = 1;
			GameValue.ISOpenChengJiu = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean (GAMESET.GetValue (@"游戏设置", @"成就"));
		}
		return GameValue.ISOpenChengJiu;
	}
	
	/// <summary>
	/// Unlike the getters above, the three platform checks read GAMESET on every call and cache
	/// nothing.
	/// </summary>
	public static bool GetIsAndiord_YIJIE ()
	{
		return Boo.Lang.Runtime.RuntimeServices.UnboxBoolean (GAMESET.GetValue (@"游戏设置", @"安卓易接"));
	}
	
	public static bool GetIsAndiord ()
	{
		return Boo.Lang.Runtime.RuntimeServices.UnboxBoolean (GAMESET.GetValue (@"游戏设置", @"安卓"));
	}
	
	public static bool GetIsIOS ()
	{
		return Boo.Lang.Runtime.RuntimeServices.UnboxBoolean (GAMESET.GetValue (@"游戏设置", @"苹果"));
	}
	
	public static int GetGoldScore ()
	{
		// Zero doubles as the not-loaded marker here and in most getters below, so a setting
		// stored as 0 is fetched again on every call.
		if (GameValue.GoldScore == 0) {
			GameValue.GoldScore = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"游戏设置", @"分数转金币"));
		}
		return GameValue.GoldScore;
	}
	
	public static int GetScreenWidth ()
	{
		if (GameValue.ScreenWidth == 0) {
			// Scales the width to a screen height of 640 with integer math: a 1920x1080 screen
			// gives 1920*640/1080 = 1137, and the fraction is dropped.
			GameValue.ScreenWidth = UnityEngine.Screen.width * 640 / UnityEngine.Screen.height;
		}
		return GameValue.ScreenWidth;
	}
	
	public static int GetbirdValue ()
	{
		if (GameValue.birdValue == 0) {
			// Caches the number of entries in the bird node of the hero JSON.
			GameValue.birdValue = GameJson.GetJson_Hero ()["bird"].Count;
		}
		return GameValue.birdValue;
	}
	
	public static float GetFirstRefreshSpeed ()
	{
		if (GameValue.FirstRefreshSpeed == 0) {
			GameValue.FirstRefreshSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"游戏设置", @"初始刷新速度"));
		}
		return GameValue.FirstRefreshSpeed;
	}
	
	public static float GetFirstMoveSpeed_A ()
	{
		if (GameValue.FirstMoveSpeed_A == 0) {
			GameValue.FirstMoveSpeed_A = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"鸟设置", @"移动速度_加速度"));
		}
		return GameValue.FirstMoveSpeed_A;
	}
	
	public static float GetFirstMoveSpeed_Max ()
	{
		if (GameValue.FirstMoveSpeed_Max == 0) {
			GameValue.FirstMoveSpeed_Max = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"鸟设置", @"初始移动速度_上限"));
		}
		return GameValue.FirstMoveSpeed_Max;
	}
	
	public static float GetFirstMoveSpeed_Min ()
	{
		if (GameValue.FirstMoveSpeed_Min == 0) {
			GameValue.FirstMoveSpeed_Min = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"鸟设置", @"初始移动速度_下限"));
		}
		return GameValue.FirstMoveSpeed_Min;
	}
	
	public static int GetbirdMinY ()
	{
		if (GameValue.birdMinY == 0) {
			GameValue.birdMinY = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"鸟设置", @"鸟儿飞行最下位置"));
		}
		return GameValue.birdMinY;
	}
	
	public static int GetbirdMaxY ()
	{
		if (GameValue.birdMaxY == 0) {
			GameValue.birdMaxY = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"鸟设置", @"鸟儿飞行最上位置"));
		}
		return GameValue.birdMaxY;
	}
	
	public static float GetFireMoveTime ()
	{
		if (GameValue.FireMoveTime == 0) {
			GameValue.FireMoveTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"游戏设置", @"子弹飞行时间"));
		}
		return GameValue.FireMoveTime;
	}
	
	public static int GetBirdEffect ()
	{
		// The weights come from each entry under the 效果 node and are built once, or rebuilt if the
		// array is empty; if GTool.GetSkillRand returns an index past the end, the method returns
		// 0.
		if (Boo.Lang.Runtime.RuntimeServices.op_Equality (GameValue.BirdEffect, null) || GameValue.BirdEffect.Length == 0) {
			int Count = GameJson.GetJson_Hero ()["效果"].Count;
			GameValue.BirdEffect = new float[Count];
			for (int i = 0; i < Count; i++) {
				GameValue.BirdEffect[i] = GameJson.GetJson_Hero ()["效果"][i]["概率"].AsFloat;
			}
		}		
		int result = GTool.GetSkillRand (GameValue.BirdEffect);
		if (result >= GameValue.BirdEffect.Length) {
			result = 0;
		}
		return result;
	}
	
	public static int GetBirdIni (bool @bool)
	{
		// Builds the weight arrays on the first call, or again whenever BirdIni is empty.
		if (Boo.Lang.Runtime.RuntimeServices.op_Equality (GameValue.BirdIni, null) || GameValue.BirdIni.Length == 0) {
			int Count = GameJson.GetJson_Hero ()["bird"].Count;
			GameValue.BirdIni = new float[Count];
			GameValue.BirdUnBoom = new float[Count];
			for (int i = 0; i < Count; i++) {
				GameValue.BirdIni[i] = GameJson.GetJson_Hero ()["bird"][0]["类"][i]["概率"].AsFloat;
				if (GameJson.GetJson_Hero ()["bird"][0]["类"][i]["Boom"] == 1) {
					GameValue.BirdUnBoom[i] = 0;
				} else {
					GameValue.BirdUnBoom[i] = GameJson.GetJson_Hero ()["bird"][i]["概率"].AsFloat;
				}
			}
		}		
		int bid = GTool.GetSkillRand (GameValue.BirdIni);
		// An index past the end falls back to 1. With @bool set, an index of 0 is also replaced by
		// 1, so those callers never get 0.
		if (bid >= GameValue.BirdIni.Length) {
			bid = 1;
		}
		if (@bool && bid == 0) {
			bid = 1;
		}
		return bid;
	}
	
	public static float GetMoveBackTime ()
	{
		if (GameValue.MoveBackTime == 0) {
			GameValue.MoveBackTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"鸟设置", @"带帽子后退时间"));
		}
		return GameValue.MoveBackTime;
	}
	
	public static float GetTouKuiFlyTime ()
	{
		if (GameValue.TouKuiFlyTime == 0) {
			GameValue.TouKuiFlyTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"鸟设置", @"头盔击飞时间"));
		}
		return GameValue.TouKuiFlyTime;
	}
	
	public static int GetTimeRage ()
	{
		if (GameValue.TimeRage == 0) {
			GameValue.TimeRage = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"时间设置", @"狂暴持续时间"));
		}
		return GameValue.TimeRage;
	}
	
	public static int GetTimeICE ()
	{
		if (GameValue.TimeICE == 0) {
			GameValue.TimeICE = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"时间设置", @"冰冻持续时间"));
		}
		return GameValue.TimeICE;
	}
	
	public static float GetICESpeed ()
	{
		if (GameValue.ICESpeed == 0) {
			GameValue.ICESpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"时间设置", @"冰冻减速效果"));
		}
		return GameValue.ICESpeed;
	}
	
	public static float GetScreenBuffSpeed ()
	{
		if (GameValue.ScreenBuffSpeed == 0) {
			GameValue.ScreenBuffSpeed = GameValue.GetScreenWidth () / 960f;
		}
		GameValue.ScreenBuffSpeed = 1;
		return GameValue.ScreenBuffSpeed;
	}
	
	public static float GetGameBuffSpeed ()
	{
		// The configured speed is multiplied by the result of GetScreenBuffSpeed once, and the
		// product is cached.
		if (GameValue.GameBuffSpeed == 0) {
			GameValue.GameBuffSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"鸟设置", @"鸟移动速度整体调控"));
			GameValue.GameBuffSpeed *= GameValue.GetScreenBuffSpeed ();
		}
		return GameValue.GameBuffSpeed;
	}
	
	public static float GetRefreshBridTime ()
	{
		if (GameValue.RefreshBridTimeMin == 0) {
			GameValue.RefreshBridTimeMin = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"游戏设置", @"刷新速度下限"));
		}
		return GameValue.RefreshBridTimeMin;
	}
	
	public static float GetRefreshBridTimeGuDingDowm ()
	{
		if (GameValue.RefreshBridTimeGuDingDowm == 0) {
			GameValue.RefreshBridTimeGuDingDowm = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"游戏设置", @"刷新速度随时间衰减_加速度"));
		}
		return GameValue.RefreshBridTimeGuDingDowm;
	}
	
	public static float GetRefreshBridTimeBoDong ()
	{
		if (GameValue.RefreshBridTimeBoDong == 0) {
			GameValue.RefreshBridTimeBoDong = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"游戏设置", @"刷新速度随波形衰减_加速度"));
		}
		return GameValue.RefreshBridTimeBoDong;
	}
	
	public static float GetPowNewMoster ()
	{
		if (GameValue.PowNewMoster == 0) {
			GameValue.PowNewMoster = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"新版数据", @"鸟刷新时间_指数"));
		}
		return GameValue.PowNewMoster;
	}
	
	public static float GetGameNewBirdTime ()
	{
		if (GameValue.GameNewBirdTime == 0) {
			GameValue.GameNewBirdTime = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"新版数据", @"鸟刷新时间_下限"));
		}
		return GameValue.GameNewBirdTime;
	}
	
	/// <summary>
	/// Spawn cooldown: GetPowNewMoster raised to the power readtime, but never below
	/// GetGameNewBirdTime. With a base of 0.9, readtime 10 gives about 0.35, so a floor of 0.5
	/// would be returned instead.
	/// </summary>
	public static float GetNewMosterCD (float readtime)
	{
		return Mathf.Max (Mathf.Pow (GameValue.GetPowNewMoster (), readtime), GameValue.GetGameNewBirdTime ());
	}
	
	/// <summary>
	/// Counts bird picks: GetBirdIniData adds one on each call and SetNewBirdNumZero clears it.
	/// </summary>
	public static void addNewBirdNum ()
	{
		GameValue.NewBirdNum++;
	}
	
	public static void SetNewBirdNumZero ()
	{
		GameValue.NewBirdNum = 0;
	}
	
	public static int GetNewBirdNum ()
	{
		return GameValue.NewBirdNum;
	}
	
	public static void RageStart ()
	{
		GameValue.isRageing = true;
	}
	
	/// <summary>
	/// Ending rage blocks boom birds for the next RageEndToBoomJianGe calls to GetBirdIniData,
	/// because each call lowers RageEndToBoom by one.
	/// </summary>
	public static void RageEnd ()
	{
		GameValue.isRageing = false;
		GameValue.RageEndToBoom = GameValue.GetRageEndToBoomJianGe ();
	}
	
	public static int GetRageEndToBoomJianGe ()
	{
		if (GameValue.RageEndToBoomJianGe == 0) {
			GameValue.RageEndToBoomJianGe = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"新版数据", @"狂暴结束炸弹间隔"));
		}
		return GameValue.RageEndToBoomJianGe;
	}
	
	public static float GetYieldToRage ()
	{
		if (GameValue.YieldToRageEnd == 0) {
			GameValue.YieldToRageEnd = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"新版数据", @"狂暴结束效果延长时间"));
		}
		return GameValue.YieldToRageEnd;
	}
	
	public static float GetRageValueDomw ()
	{
		if (GameValue.RageValueDowm == 0) {
			GameValue.RageValueDowm = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"新版数据", @"狂暴刷新间隔下"));
		}
		return GameValue.RageValueDowm;
	}
	
	public static float GetRageValue ()
	{
		if (GameValue.RageValue == 0) {
			GameValue.RageValue = Boo.Lang.Runtime.RuntimeServices.UnboxSingle (GAMESET.GetValue (@"新版数据", @"狂暴刷新间隔"));
		}
		return GameValue.RageValue;
	}
	
	public static int GetRageJianGe ()
	{
		if (GameValue.RageJianGe == 0) {
			GameValue.RageJianGe = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"新版数据", @"狂暴间隔"));
		}
		return GameValue.RageJianGe;
	}
	
	public static int GetICEJianGe ()
	{
		if (GameValue.ICEJianGe == 0) {
			GameValue.ICEJianGe = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"新版数据", @"冰冻间隔"));
		}
		return GameValue.ICEJianGe;
	}
	
	/// <summary>
	/// GetBirdIniData draws from this list and from DefaultBirdList, so both must be set and
	/// non-empty before its first draw that picks no effect slot.
	/// </summary>
	public static void SetBirdIniList (List<BirdIniData> target)
	{
		GameValue.BirdIniList = target;
	}
	
	public static void SetDefaultBirdList (List<BirdIniData> target)
	{
		GameValue.DefaultBirdList = target;
	}
	
	/// <summary>
	/// Picks the next bird to spawn. Every call lowers the ice, rage and rage-end counters and adds
	/// to NewBirdNum, so each call counts as one spawn.
	/// </summary>
	public static BirdIniData GetBirdIniData ()
	{
		BirdIniData birdini = new BirdIniData ();
		// The four probabilities load together once, keyed on Bird_Gailv_Boom being zero.
		if (GameValue.Bird_Gailv_Boom == 0) {
			JSON.JSONNode bird = GameJson.GetJson_Hero ()["bird"][0]["类"];
			GameValue.Bird_Gailv_Boom = bird[0]["概率"].AsFloat;
			GameValue.Bird_Gailv_ICE = bird[1]["概率"].AsFloat;
			GameValue.Bird_Gailv_Rage = bird[2]["概率"].AsFloat;
			GameValue.Bird_Default = GameJson.GetJson_Hero ()["bird"][1]["生成概率"].AsFloat;
		}
		// Three shared effect entries, all type 0 with ids 0 to 2, are created once. The same
		// instances are returned on every pick, so changing a returned entry changes later
		// results.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator (GameValue.EffectIni, null)) {
			GameValue.EffectIni = new List<BirdIniData> ();
			birdini = new BirdIniData ();
			birdini.type = 0;
			birdini.id = 0;
			GameValue.EffectIni.Add (birdini);
			birdini = new BirdIniData ();
			birdini.type = 0;
			birdini.id = 1;
			GameValue.EffectIni.Add (birdini);
			birdini = new BirdIniData ();
			birdini.type = 0;
			birdini.id = 2;
			GameValue.EffectIni.Add (birdini);
		}
		// One weight for each effect slot, plus a fourth slot with weight 0; setting a weight to
		// zero blocks that slot.
		float[] gailv = new float[] {GameValue.Bird_Gailv_Boom, GameValue.Bird_Gailv_ICE, GameValue.Bird_Gailv_Rage, 0};
		// Boom is blocked right after a boom, during rage, and while RageEndToBoom is still
		// positive. isBoom is 0 right after a boom, so at least one other bird comes between two
		// booms.
		if (GameValue.isBoom < 1 || GameValue.isRageing || GameValue.RageEndToBoom > 0) {
			gailv[0] = 0;
		}
		// Ice is blocked while nexticeNum is positive. After an ice pick with ICEJianGe 3, the
		// counter ends that call at 2, so the next two calls block ice and the third allows it.
		if (GameValue.nexticeNum > 0) {
			gailv[1] = 0;
		}
		// Rage uses the same countdown, with RageJianGe as its interval.
		if (GameValue.nextrageNum > 0) {
			gailv[2] = 0;
		}
		GameValue.isBoom++;
		// A result of -1 means no effect slot was picked, and the bird comes from one of the two
		// lists.
		int slot = GTool.GetSkillRandEx (gailv);
		switch (slot) {
		case -1:
			// Range(0,99) gives 0 to 98, so Bird_Default acts as a percent chance of using the
			// default list.
			if (UnityEngine.Random.Range(0,99) < GameValue.Bird_Default) {
				int index = UnityEngine.Random.Range (0, GameValue.DefaultBirdList.Count);
				birdini = GameValue.DefaultBirdList[index];
			} else {
				int index = UnityEngine.Random.Range (0, GameValue.BirdIniList.Count);
				birdini = GameValue.BirdIniList[index];
			}
			break;
		case 0:
			birdini = GameValue.EffectIni[0];
			// Because isBoom is reset after the increment above, the next call sees 0 and blocks
			// boom for exactly that one call.
			GameValue.isBoom = 0;
			break;
		case 1:
			birdini = GameValue.EffectIni[1];
			// The counter is set before the decrement below, so the real gap is one less than
			// ICEJianGe.
			GameValue.nexticeNum = GameValue.GetICEJianGe ();
			break;
		case 2:
			birdini = GameValue.EffectIni[2];
			GameValue.nextrageNum = GameValue.GetRageJianGe ();
			break;
		}		
		// These counters keep falling below zero until a pick resets them; any value at or below
		// zero leaves the slot open.
		GameValue.nexticeNum--;
		GameValue.nextrageNum--;
		GameValue.RageEndToBoom--;
		GameValue.addNewBirdNum ();
		return birdini;
	}
	
	public static int GetJianGe ()
	{
		if (GameValue.BirdJiaGe == 0) {
			GameValue.BirdJiaGe = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"新版数据", @"弹药箱鸟刷新间隔"));
		}
		return GameValue.BirdJiaGe;
	}
	
	public static void AddNewBird ()
	{
		GameValue.BirdDanYao++;
	}
	
	public static int GetNewBird ()
	{
		return GameValue.BirdDanYao;
	}
	
	public static void SetNewBirdZero ()
	{
		GameValue.BirdDanYao = 0;
	}
	
	public static int GetplayInPC ()
	{
		if (GameValue.playinPC == 0) {
			GameValue.playinPC = Boo.Lang.Runtime.RuntimeServices.UnboxInt32 (GAMESET.GetValue (@"游戏设置", @"PlayInPC"));
		}
		return GameValue.playinPC;
	}
	
	public static bool GetPlayInPC ()
	{
		// True only when the configured value is 2, on every call.
		return GameValue.GetplayInPC () == 2;
	}
	
	/// <summary>
	/// Sets Time.timeScale before SendCallBack, so anything the callback starts already sees the
	/// new scale.
	/// </summary>
	public static void TimeScale (float value)
	{
		UnityEngine.Time.timeScale = value;
		GameValue.TimeScaleChange.SendCallBack ();
	}
	
	public static void AddTimeScale (Boo.Lang.ICallable fun)
	{
		GameValue.TimeScaleChange.Add (fun);
	}
	
	public static void AccTimeScale (Boo.Lang.ICallable fun)
	{
		GameValue.TimeScaleChange.Acc (fun);
	}
	
	public static void AddFuHuoCiShu ()
	{
		GameValue.FuHuoCiShu++;
	}
	
	public static void RestFuHuo ()
	{
		GameValue.FuHuoCiShu = 0;
	}
	
	/// <summary>
	/// Returns true while FuHuoCiShu is between 0 and 3, which allows four values. The first call
	/// with a count above 3 returns false and also resets the count to 0.
	/// </summary>
	public static bool GetCanFuHuo ()
	{
		bool result = default(bool);
		if (GameValue.FuHuoCiShu <= 3) {
			result = true;
		} else {
			result = false;
			GameValue.FuHuoCiShu = 0;
		}
		return result;
	}
	
	/// <summary>
	/// The cost rises with FuHuoCiShu: 100, 300, 1000 and 5000 for counts 0 to 3. Any other count
	/// returns the default of 0.
	/// </summary>
	public static int GetFuHuoGold ()
	{
		int result = default(int);
		switch (GameValue.FuHuoCiShu) {
		case 0:
			result = 100;
			break;
		case 1:
			result = 300;
			break;
		case 2:
			result = 1000;
			break;
		case 3:
			result = 5000;
			break;
		}		
		return result;
	}
}
