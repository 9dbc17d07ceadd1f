/*
 * Spawns and schedules the birds and applies the effects of killed ones. A RoleTime timer calls
 * coFly on each tick, which moves a random bird from the idle pool into flight and rearms the
 * timer. The next interval depends on the time since GameStart, or is the rage value while rage
 * lasts. Bird callbacks such as SetFlyEnd, StealFireEnd and SetFireIng come back here to move
 * birds between lists and report to BattleUI. Ice and rage are timed against Time.time in Update,
 * and TimeSave is the shared start time for both spawn intervals and flight speed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps birds in pools: Idle, Fly and StealFire. A bird moves between these lists only through
/// GetIdleMoster, SetFlyEnd, StealFireEnd and GameEnd.
/// </summary>
[System.Serializable]
public class BattleMosterManage : GameComponent {

	public List<BattleMoster> IdleMosterList;

	public List<BattleMoster> FlyMosterList;

	public List<BattleMoster> StealFireList;

	public RoleTime FlyTime;

	public float MoveBuffSpeed = 0;

	public float TimeSave;

	public bool State_ICE;

	public float ICE;

	public float TimeICESave;

	public bool State_Rage;
	
	public float RageValue;

	public float TimeRageSave;

	/// <summary>
	/// The last bird whose effect was applied in SetEffectState.
	/// </summary>
	public BattleMoster BF;

	public float RefreshTime = 0;

	/// <summary>
	/// Effect IDs: 1 adds fire through BattleUI, 2 starts ice, 3 starts rage and 4 ends the game
	/// with 0; any other value does nothing.
	/// </summary>
	public virtual void SetEffectState(birdData Data , BattleMoster bf){
			
		BF = bf;

		int state = Data.GetEffectID ();

				if (state == 1) {

						AddFire (Data.GetAddFireValue ());
				} else if (state == 2) { //冰冻效果
			
						SetState_ICE ();
			
				} else if (state == 3) { //狂暴效果
			
						SetState_Rage ();
				} else if (state == 4) {
						GetBattleUI().GameEnd(0);
				}
		}

	public virtual void AddFire(int value){
		GetBattleUI ().AddFireBird (value);
	}

	public virtual void SetState_Rage(){
		GetBattleUI().RageEffectStart();
		GameValue.isRageing = true;
		State_Rage = true;
		TimeRageSave = Time.time;
		RageValue = GameValue.GetRageValue ();
		// RageValue eases linearly from GameValue's rage value to 0.15 over one second through
		// RageValueRefresh; while rage lasts, GetNewTimeCD uses it as the spawn interval.
		iTween.ValueTo (gameObject, iTween.Hash ("from", RageValue, "to", 0.15f, "time", 1,"easetype",iTween.EaseType.linear, "onupdate", "RageValueRefresh"));
	}

	public virtual void RageValueRefresh(float value){
		RageValue = value;
	}

	public virtual void EffectRage_End(){
		if (State_Rage) {
			GetBattleUI ().RageEffectEnd ();
			GameValue.isRageing = false;
			State_Rage = false;
		}
	}
	
	/// <summary>
	/// Restores speeds and the UI only when ice was active, but clears the flag in every case, so a
	/// second call does nothing.
	/// </summary>
	public virtual void EffectICE_End(){
		if (State_ICE) {
						GetBattleUI ().ICEEffectEnd ();
						SetMosterMoveRefresh ();
		}
		State_ICE = false;
	}
	
	public virtual void SetState_ICE(){
		State_ICE = true;


		// Only birds already in flight are slowed here; birds launched later get a speedbuff of
		// 0.5 from SetFly's State_ICE argument.
		SetMosterMoveSlow ();

		TimeICESave = Time.time;

		GetBattleUI().ICEEffectStart();
	}

	public virtual void SetMosterMoveRefresh(){
		for (int i = 0; i < FlyMosterList.Count; i ++) {
			FlyMosterList[i].SetMosterMoveRefresh();
		}
	}

	public virtual void SetMosterMoveSlow(){
		for (int i = 0; i < FlyMosterList.Count; i ++) {
			FlyMosterList[i].SetMosterMoveSlow();
		}
	}

	/// <summary>
	/// Pauses the tweens of birds in FlyMosterList only, then the spawn timer.
	/// </summary>
	public virtual void MosterPause(){
		int count = FlyMosterList.Count;

		for (int i=0; i<count; i++) {
			iTween.Pause (FlyMosterList[i].gameObject);

		}
		
		Pause ();
		
	}
	
	public virtual void ResumeItween(){
		int count = FlyMosterList.Count;
		for (int i=0; i<count; i++) {
			iTween.Resume (FlyMosterList[i].gameObject);
		}
	}
	
	public virtual void ResumePause(){
	ResumeItween ();
		
		Resume ();
		
	}
	
	public virtual void Pause(){
		FlyTime.Pause ();
	}
	
	public virtual void Resume(){
		FlyTime.EndPause ();
	}

	public virtual void ICETimeRefresh(float value){
		GameValue.TimeScale (value);
		return ;
	}

	public virtual void Update(){
		
		if (State_Rage) {
			// Rage and ice each end once more seconds have passed since they started than their
			// configured duration.
			if(Time.time-TimeRageSave> GameValue.GetTimeRage ()){
				EffectRage_End ();
			}
		}
		
		if (State_ICE) {
			if(Time.time-TimeICESave> GameValue.GetTimeICE ()){
				EffectICE_End ();
			}
		}
		
		if(Input.GetKeyDown("d")){
			SetState_ICE();
		}

		if (Input.GetKeyDown ("f")) {
			EffectICE_End ();
		}

	}

	public override void Ini(){
		// Creates the spawn timer with the first interval and coFly as its callback, then fills
		// the idle pool with 20 birds so that early spawns need no new instantiation.
		FlyTime = (RoleTime)GTool.addChildNull (this.transform, "FlyTime", "RoleTime");
		
		RefreshTime = GameValue.GetFirstRefreshSpeed ();
		
		FlyTime.SetData (RefreshTime, new CompilerGenerated.ActionCallable(coFly));
		
		FlyTime.callBackCheck = new CompilerGenerated.BoolCallable(GetGamePlaying);
		
		IdleMosterList = new List<BattleMoster> ();
		
		for (int i=0; i<20; i++) {
			IdleMosterList.Add (AddMoster());
		}
	}
	
	public virtual void Btn_MainMenu(){
		
		// The timer is unpaused and then paused again, which leaves it paused; TimeSave and the
		// effects are reset as at game end.
		Resume ();
		
		FlyTime.Pause ();
		
		TimeSave = 0;
		
		EffectICE_End ();
		
		EffectRage_End ();
		
	}
	
	/// <summary>
	/// Flying birds and thieves are sent to idle and back to IdleMosterList.
	/// </summary>
	public virtual void GameEnd(){

		int count = FlyMosterList.Count;
		for (int i=0; i<count; i++) {
			FlyMosterList[i].SetIdle();
			IdleMosterList.Add (FlyMosterList[i]);
		}
		FlyMosterList.Clear ();

		if (StealFireList != null) {
			count = StealFireList.Count;
			for (int i=0; i<count; i++) {
				StealFireList[i].SetIdle();
				IdleMosterList.Add (StealFireList[i]);
			}	
			StealFireList.Clear ();
		}

		FlyTime.Pause ();

		TimeSave = 0;

		EffectICE_End ();

		EffectRage_End ();
				}

	public virtual void GameStart(){
		FlyTime.Num = 0;
		FlyTime.RestCan ();
		// TimeSave is the start time for both GetNewTimeCD and Game_Speed_A.
		TimeSave = Time.time;
		FlyTime.EndPause ();
	}

	public virtual bool GetGamePlaying(){
		return true;
	}

   void coFly()
	{
		// Each tick reports a new bird to the UI, launches one, and rearms the timer with the next
		// interval.
		GetBattleUI ().NewBird ();
		
		GetIdleMoster ();
		
		FlyTime.Rest (GetNewTimeCD ());
				}

	public virtual float GetNewTimeCD(){

		float elapsed = Time.time - TimeSave;
		
		float cd = GameValue.GetNewMosterCD (elapsed);

		if (State_Rage) {

			cd = RageValue;
		}

		return cd;
	}
	
	void GetIdleMoster(){
		
		// An empty pool is topped up with one new bird, so a spawn never lacks a bird.
		if (IdleMosterList.Count == 0) {
			IdleMosterList.Add (AddMoster());
		}
		
		int id = Random.Range (0, IdleMosterList.Count);
		
		if (FlyMosterList == null) {
			FlyMosterList = new List<BattleMoster> ();
						}
		
		// The bird is added to the fly list and launched before its index is removed from the idle
		// list, so id stays valid throughout.
		FlyMosterList.Add (IdleMosterList [id]);
		
		float speed = GetBuffSpeed ();
		
		IdleMosterList[id].SetFly(speed  , GameValue.GetBirdIniData(),State_Rage,State_ICE);
		
		IdleMosterList.RemoveAt(id);
	}
	
	public virtual void SetFireIng(){
		GetBattleUI ().BirdFlyEnd (-1);
	}
	
	public virtual void StealFireEnd(BattleMoster target){

		target.SetIdle();

		StealFireList.Remove (target);
		
		this.IdleMosterList.Add (target);
	}
	
	public virtual void SetFlyEnd(BattleMoster target){
	 
		// A living bird without an effect starts a steal run only while the game is Playing; every
		// other bird, dead ones included, returns to the idle pool, and both paths end by removing
		// it from the fly list.
		if (target.CheckCanAccFire() && (GetBattleUI ().GAMESTATE == GameState.Playing)) {
			if(StealFireList==null)
				StealFireList = new List<BattleMoster>();

			StealFireList.Add(target);

			target.SetSteal();
				} else {
			IdleMosterList.Add (target);

			target.SetIdle ();
						
				}

		FlyMosterList.Remove (target);
	}
	
	public virtual BattleUI GetBattleUI(){
		return this.GetUI () as BattleUI;
	}
	public virtual float Game_Speed_A(){
		// Grows linearly from the minimum and is capped: with A = 0.01, Min = 1 and Max = 2, 50
		// seconds after GameStart gives 1.5, and from 100 seconds on it stays at 2.
		return Mathf.Min ((Time.time - TimeSave)* GameValue.GetFirstMoveSpeed_A () + GameValue.GetFirstMoveSpeed_Min (), GameValue.GetFirstMoveSpeed_Max ());
	}
	
	public virtual float GetBuffSpeed(){
		
		return  Game_Speed_A ();
	}

	BattleMoster AddMoster(){
		
		// Instantiates a bird from the BattleMoster prefab and initialises it, which parks it in
		// the idle position.
		BattleMoster m = (BattleMoster)GTool.addChild(GamePath.Path_Hero, "BattleMoster", GetUI().GetMiddleTransform(),0 , PoolGTool.GetPoolModelFather()).GetComponent(typeof(BattleMoster));
		
		m.Ini (this);
		
		return m;
		
	}
}
