/*
 * Drives one pooled bird through its life. When idle it is parked off-screen to the right, and in
 * flight it is flown left with iTween. When hit with life left it is knocked back, and when a
 * flight ends it is either returned to the pool or sent on a steal run. Every state change goes
 * through SetState, which renames the object and lets Refresh start that state's motion, and the
 * iTween oncomplete callbacks SetFlyEnd, BackToMove, StealFireIng and StealFireEnd chain each step
 * to the next. The owning BattleMosterManage receives flight and steal ends and moves the bird
 * between its lists, while birdData supplies speed, life, score and effect for each flight.
 */
using UnityEngine;
using JSON;

[System.Serializable]
public class BattleMoster : GameComponent {

	[System.Serializable]
	public enum MosterState : int{
		Idle = 0,
		Fly = 1,
		Die = 2,
		MaoZi = 3,
		Steal= 4,
	}

	public GameObject BirdModel;

	public Animation MosterAni;

	public UISprite EffectModel;

	public UISprite MaoZiModel;

	/// <summary>
	/// Set only through SetState, so a change here also starts that state's motion through Refresh.
	/// </summary>
	public BattleMoster.MosterState state;

	public BattleMosterManage manage;

	public birdData Data = new birdData();

	/// <summary>
	/// Written by RandTypeID on each flight; Data.Ini reads Data.type, not this field.
	/// </summary>
	public int type = 0;

	/// <summary>
	/// Random height chosen on each return to idle; GetEndPos reuses it, so the flight stays level.
	/// </summary>
	public float Pos_Y;

	public TextureAni CiBangTextureAni;

	public iTween.EaseType StealItween;

	public Animation BattleMosterAni;

	public int Type;

	public int ID;

	public float FlySpeed = 0;
	public float FlyBackSpeed = 0;

	/// <summary>
	/// Multiplier on Data.GetMoveSpeed in Move and BackToMove: 0.5 while ice is active, otherwise
	/// 1.
	/// </summary>
	public float speedbuff = 1;
	/// <summary>
	/// Must run before anything else, since later steps call manage; it ends by parking the bird in
	/// the idle position.
	/// </summary>
	public virtual void Ini (BattleMosterManage _manage){
		CiBangTextureAni = (TextureAni)gameObject.GetComponentInChildren (typeof(TextureAni));
		manage = _manage;
		SetIdle ();
	}

	public virtual void PlayAni(string name)
	{
		if (GetBEMosterAni ()) {
			GetBEMosterAni ().Stop ();
			GetBEMosterAni ().Play (name);
		} else {
			Debug.Log ("找不到鸟");
		}
	}

	public virtual void StopR()
	{
		if (MaoZiModel)
		MaoZiModel.transform.localEulerAngles = Vector3.zero;

	}

	public virtual Animation GetBEMosterAni()
	{
		// Looks up the child named Ani on every call, so it follows whichever BirdModel IniModel
		// spawned last.
		BattleMosterAni = (Animation)BirdModel.transform.Find ("Ani").GetComponent (typeof(Animation));
		return BattleMosterAni;
	}

	public virtual void ChengeTAG(string name)
	{
		if (BirdModel)
		BirdModel.tag = name;
	}
	void SetState(MosterState _state){
		// Each state change gives the object a fresh name from GameValue's counter, then Refresh
		// starts the motion for the new state; Die has no branch there, so it only records the
		// state.
		name = GameValue.GetNewBirdNum () + string.Empty;
		state = _state;
		Refresh ();
	}
	public virtual void SetIdle(){
		SetState (MosterState.Idle);
	}

	public virtual void SetSteal(){
		SetState (MosterState.Steal);
	}

	/// <summary>
	/// Order matters: speedbuff, the Data type and ID and the buff speed must be set before
	/// SetState(Fly), because Move reads them to compute FlySpeed.
	/// </summary>
	public virtual void SetFly(float buffspeed,BirdIniData bIniData,bool State_Rage,bool State_ICE){
		if (State_ICE)
			speedbuff = 0.5f;
		else
			speedbuff = 1;
		Data.type = bIniData.type;
		Data.ID = bIniData.id;
		Data.SetBuffSpeed (buffspeed);
		Refresh_ID ();
		ChengeTAG ("Moster");
		SetState (MosterState.Fly);
	}

	void SetFlyEnd(){
		manage.SetFlyEnd (this);
	}

	void SetDie(){
		Transform sceneTras = manage.GetUI ().GetMiddleTransform ();

		// The hit effect is reparented to the middle UI transform so it is not tied to the bird,
		// which SetFlyEnd sends back to idle right after.
		Transform hitEffect = GTool.addChild (GamePath.Path_Effect_Hit, Data.GetDiePrefabName (), transform,2 ,sceneTras);
		
		TextureAni hitAni = (TextureAni)hitEffect.GetComponent (typeof(TextureAni));
		
		if(hitAni)
			hitAni.Play ();

		hitEffect.parent = sceneTras;

		// Die must be set before SetFlyEnd so that CheckCanAccFire returns false and the manager
		// returns the bird to the idle list instead of starting a steal run.
		SetState (MosterState.Die);

		SetFlyEnd ();
	}

	void Refresh(){
		if (state == MosterState.Idle) {
			Refresh_IDLE ();
		} else if (state == MosterState.Fly) {
			Move ();
		} else if (state == MosterState.MaoZi) {
			MoveBack ();
		} else if (state == MosterState.Steal) {
			StealFire ();
		}
	}

	void Refresh_IDLE(){
		// The previous model is despawned only if it exists and is active; IniModel spawns a new
		// one on the next flight.
		if(BirdModel && BirdModel.active){
			GTool.Despawner(BirdModel.transform);
		}

		iTween.Stop (gameObject);

		float randRati = Random.Range (GameValue.GetbirdMinY (), GameValue.GetbirdMaxY ());
		Pos_Y = randRati;

		Refresh_Pos(new Vector2(GetIdlePosX(),Pos_Y));
	}

	float GetIdlePosX(){

		// Half the screen width plus 100, just past the right edge: with a width of 1280 this is
		// 740, and GetFlyEndPosX mirrors it to -740.
		return GameValue.GetScreenWidth () * 0.5f + 100;
	}

	float GetFlyEndPosX(){
		return GetIdlePosX () * -1;
	}

	public virtual Vector3 GetEndPos(){
		return new Vector3 (GetFlyEndPosX(), Pos_Y);
	}

	public virtual void StealFire(){
		ChengeTAG ("MosterStealFire");


		if (MaoZiModel) {
						iTween.Stop (MaoZiModel.gameObject);
						MaoZiModel.transform.localPosition = Vector3.zero;
				}

		// The steal run drops the bird to y = -200, mirrors it with scale.x = -1 and flies it
		// linearly to the fixed local point (-337, -252), where StealFireIng takes over.
		int _height = -200;

		Vector3 pos = transform.localPosition;

		pos.y = _height;

		transform.localPosition = pos;

		   Vector3 scale = this.gameObject.transform.localScale;
				
				scale.x = -1;
				this.gameObject.transform.localScale = scale;

		Vector3 targetPos = new Vector3 (-337, -252, 0);

		iTween.MoveTo (this.gameObject, iTween.Hash ("position", targetPos, "islocal", true,"speed",Data.GetMoveSpeed(),"easetype",iTween.EaseType.linear,"oncomplete","StealFireIng","oncompletetarget",this.gameObject));
	}	

	public virtual void StealFireIng(){
		Vector3 targetPos = Vector3.zero;

		// Reports the steal to the UI through the manager, then flies back out to the idle X at
		// the current height at twice the move speed.
		manage.SetFireIng ();
		
		targetPos.x = GetIdlePosX ();
		
		targetPos.y = transform.localPosition.y;

		iTween.MoveTo (this.gameObject, iTween.Hash ("position", targetPos, "islocal", true,"speed",Data.GetMoveSpeed()*2,"easetype",StealItween,"oncomplete","StealFireEnd","oncompletetarget",this.gameObject));

	}

	public virtual void StealFireEnd(){
		  Vector3 scale = this.gameObject.transform.localScale;
				
				// Undoes the mirroring from StealFire before the manager resets the bird to idle.
				scale.x = 1;
				this.gameObject.transform.localScale = scale;
		manage.StealFireEnd (this);
	}

	void Refresh_Pos(Vector2 v2){
		Vector3 pos = Vector3.zero;
		pos.x = v2.x;
		pos.y = v2.y;
		transform.localPosition = pos;

		if(MaoZiModel)
		iTween.Stop (MaoZiModel.gameObject);
		
		if (MaoZiModel)
			MaoZiModel.transform.localPosition =Vector3.zero;
	}

	void Refresh_ID(){
		RandTypeID ();
		Data.Ini ();
		IniModel ();
		if(EffectModel)
		EffectModel.spriteName = Data.GetEffectName ();
		
		// Deactivating then activating makes the model's components run their disable and enable
		// steps after the sprite setup above.
		BirdModel.SetActive(false);
		BirdModel.SetActive(true);
	}
	
	public virtual void IniModel()
	{
		// Spawns a new model from the sprite name in Data on each flight; the Effect and 帽子
		// entries must exist on its HomeUIButton, because their sprites are read unchecked.
		Transform model = GTool.addChild (GamePath.Path_Dragon, (string)Data.GetSpriteName() , transform,0 , transform.parent);
		
		BirdModel = model.gameObject;
		
		BirdModel.name = (string)Data.GetSpriteName();
		
		HomeUIButton hub = (HomeUIButton)BirdModel.GetComponent (typeof(HomeUIButton));
		
		EffectModel = hub.GetHUB ("Effect").myUISprite;
		MaoZiModel = hub.GetHUB ("帽子").myUISprite;
	}

	public virtual void AddLabel()
	{
		UILabel Label = null;
		
		// Reuses the child named ID if present, otherwise creates one from the Label prefab, then
		// shows the current FlySpeed.
		Transform idTr = BirdModel.transform.Find ("ID");
		
		if (idTr == null) {
			idTr = GTool.addChild (GamePath.Path_Dragon, "Label" , BirdModel.transform, 0 , transform.parent);
			
			idTr.gameObject.name = "ID";
		}
		
		Label = (UILabel)idTr.GetComponentInChildren (typeof(UILabel));
		
		if (Label)
			Label.text = FlySpeed + string.Empty;
		
	}
	
	void RandTypeID(){
		type = GameValue.GetBirdIni (manage.State_Rage);
	}

	public virtual void Update(){

	}

	void CheckMove(){
		if (state == MosterState.Fly) {
			Move();
		}
	}

	void Move(){

		// FlySpeed is the data speed times speedbuff, so ice halves it; rotations and any
		// mirroring left from a steal run are cleared before the linear tween to GetEndPos, which
		// calls SetFlyEnd on arrival.
		FlySpeed = Data.GetMoveSpeed () * speedbuff;
		iTween.Stop (this.gameObject);
		
		this.gameObject.transform.localEulerAngles = Vector3.zero;
		
		  Vector3 scale = this.gameObject.transform.localScale;
				
				scale.x = 1;
				this.gameObject.transform.localScale = scale;

		StopR ();
						
		GetBEMosterAni().transform.localEulerAngles = Vector3.zero;
		
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", GetEndPos(), "islocal", true,"speed",FlySpeed,"easetype",iTween.EaseType.linear,"oncomplete","SetFlyEnd","oncompletetarget",this.gameObject));
	}

	public virtual void BackToMove(){
		this.gameObject.transform.localEulerAngles = Vector3.zero;
		
		// SetState(Fly) already runs Move through Refresh, which starts the normal-speed flight;
		// the MoveTo below then adds a tween to the same end point at 1.2 times that speed.
		SetState (MosterState.Fly);
		
		float speed = Data.GetMoveSpeed () * speedbuff*1.2f;
		
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", GetEndPos(), "islocal", true,"speed",speed,"easetype",iTween.EaseType.linear,"oncomplete","SetFlyEnd","oncompletetarget",this.gameObject));
		
	}

	void MoveBack(){
		Vector3 v3 = transform.localPosition;
	
		 // Knockback: the bird moves 500 units right with GameValue.GetMoveBackTime used as the
		 // tween speed, and BackToMove resumes the flight on arrival.
		 v3.x = v3.x + 500;
		float speed = GameValue.GetMoveBackTime ();
		
		FlyBackSpeed = speed;
		
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", v3, "islocal", true,"speed",speed,"easetype",iTween.EaseType.linear,"oncomplete","BackToMove","oncompletetarget",this.gameObject));
		
		PlayAni ("MosterR");
		
		if (MaoZiModel != null) {
			// The MaoZiModel flies off on its own toward the position GTool derives from (1200,
			// 800); a configured time of 0 is replaced by 0.5 seconds.
			Vector3 mapos = GTool.GetPosObj_Pos (this.MaoZiModel.transform , new Vector3(1200,800));
			
			((Animation)this.MaoZiModel.GetComponentInChildren(typeof(Animation))).Play("MosterR");
			
			speed = GameValue.GetTouKuiFlyTime();

			if(speed==0)speed=0.5f;
			
			iTween.MoveTo (MaoZiModel.gameObject, iTween.Hash ("position", mapos, "time", speed,"easetype",iTween.EaseType.linear));
			
			
				}
		
	}

	public virtual int GetScore(){
		return Data.GetScore ();
	}

	public virtual void DropDanYaoXiang()
	{
		// The drop item starts 100 units left of where it spawns and, over the same 0.8 seconds,
		// flies to the player's animation in world space, turns to 1080 degrees on z (three full
		// turns) and plays its sound.
		GameObject danyaoxiangModel = GTool.addChild (GamePath.Path_2D_Item, "DropItem", transform.parent,0.81f, (manage.GetUI() as BattleUI).GetPoolTR() ).gameObject;
		
		Vector3 p,p2;
		
		float time = 0.8f;
		
		p = (manage.GetUI() as BattleUI).Player.PlayAni.transform.position;
		
		PlayMusic pm = (PlayMusic)danyaoxiangModel.GetComponent (typeof(PlayMusic));
		
		if(pm==null)pm = (PlayMusic)danyaoxiangModel.AddComponent (typeof(PlayMusic));
		
		pm.Play (time , "magazine");
		
		float jiangli = danyaoxiangModel.transform.localPosition.x - 100;
		p2 = danyaoxiangModel.transform.localPosition;
		p2.x = jiangli;
		danyaoxiangModel.transform.localPosition = p2;
		
		iTween.MoveTo (danyaoxiangModel, iTween.Hash ("position", p, "time", time,"easetype",iTween.EaseType.linear,"oncomplete","YieldToPlayDanYaoXiang","oncompletetarget",this.gameObject));
		
		Vector3 e = new Vector3 (0,0,1080);

		iTween.RotateTo(danyaoxiangModel, iTween.Hash("rotation", e,"time",time,"easetype",iTween.EaseType.linear));
	}

	public virtual void SetMosterMoveRefresh(){
		// speedbuff is read by the next Move or BackToMove, while SetNewSpeed changes the tween
		// already running.
		speedbuff = 1;

		iTween.SetNewSpeed(this.gameObject,2);
	}

	public virtual void SetMosterMoveSlow(){
		speedbuff = 0.5f;
		
		iTween.SetNewSpeed (this.gameObject, 0.5f);
	}
	
	public virtual void Hit(){
		// AccLife decrements first. With Life 2, the first hit leaves 1 and knocks the bird back
		// in state MaoZi, and the second leaves 0 and kills it. A Life of 0 from the data becomes
		// -1 and does not match 0.
		if (Data.AccLife () == 0) {

			// SetEffectState runs before SetDie, while Data still holds this flight's effect.
			if (Data.GetEffectID () == 1)
				DropDanYaoXiang ();
			
			manage.SetEffectState (Data , this );
			
			SetDie ();
			
			GTool.Despawner (transform);

		} else {

			Transform diTr = GTool.addChild (GamePath.Path_Effect_Hit, "hit_cap", transform,2 ,manage.GetUI().GetMiddleTransform());

			// The hit_cap effect is moved up one parent level so it does not travel with the bird.
			diTr.parent = diTr.parent.parent;

			SetState (MosterState.MaoZi);

		}
	}
	
	public virtual int GetAddFireValue(){
		return Data.GetAddFireValue ();
	}

	public virtual bool CheckCanAccFire(){
		// Only a living bird with effect 0 can start a steal run when its flight ends.
		return (state == MosterState.Die || Data.GetEffectID () != 0) ? false : true;
		}
	
	public virtual JSONNode GetHitMusic(){
		 // Chooses by the life left now: 1 gives Data.GetHitMusic, and any other value gives
		 // Data.GetHitMaoZiMusic.
		 return (Data.GetLife()==1)?Data.GetHitMusic ():Data.GetHitMaoZiMusic ();
	}
}
