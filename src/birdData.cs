/*
 * Holds one flight's numbers for a bird, read from the hero JSON under bird, then type, then the 类
 * list at ID. Ini loads them and calls SetEffect, which may replace the effect with 1 so that a
 * bird of nonzero type drops fire. GetMoveSpeed combines the stored speed with the buff set by the
 * manager and GameValue's global factor.
 */
using UnityEngine;
using JSON;

[System.Serializable]
public class birdData{
	public int type = 0;
	public int ID = 0;
	
	public JSONNode json;
	
	public float MoveSpeed = 0;

	public string MaoZiName;
	
	/// <summary>
	/// Overwritten by SetBuffSpeed on every flight; 2 applies until then.
	/// </summary>
	public float BuffSpeed = 2;
	
	public int score;
	
	public int AddFireValue;

	public int Life = 0;

	public int EffectID = 0;

	public string DiePrefabName;
	
	public float DropFirevalue = 0;

	public virtual int GetLife(){
		return Life;
	}

	public virtual JSONNode GetJsonType(){
		return GameJson.GetJson_Hero () ["bird"] [type];
	}
	
	public virtual JSONNode GetJson(){
		return GetJsonType () ["类"] [ID];
	}

	/// <summary>
	/// Type 0 reads the sound from the entry for its ID, other types from the shared entry for the
	/// type.
	/// </summary>
	public virtual JSONNode GetHitMusic(){
		return (type != 0) ? GetJsonType () ["击中音效"] : GetJson () ["击中音效"];
	}

	public virtual JSONNode GetHitMaoZiMusic(){
		
		return GetJsonType () ["帽子音效"];
	}
	
	public virtual void Ini(){
		
		json = GameJson.GetJson_Hero () ["bird"] [type]["类"][ID];
		
		score = json["Score"].AsInt;

		Life = json["Life"].AsInt;

		MaoZiName = json["帽子"];

		DiePrefabName = json["死亡效果"];

		MoveSpeed = json["MoveSpeed"].AsFloat;

		EffectID = json["EffectID"].AsInt;

		SetEffect ();
	}

	public virtual string GetDiePrefabName(){
		return DiePrefabName;
	}

	public virtual string GetMaoZiName(){
		return MaoZiName;
	}

	public virtual string GetEffectName(){
		string m = null;

		m = GameJson.GetJson_Hero () ["效果"] [EffectID] ["图片名"];

		// A missing or empty image name falls back to noeffect.
		if (m == null || m == string.Empty)
						m = "noeffect";

		return m;
	}

	public virtual float DropFire(){
		// A value of 0 means not yet loaded, so a stored probability of 0 is read again on every
		// call.
		if(DropFirevalue==0)
		DropFirevalue = GameJson.GetJson_Hero () ["概率"] [0] ["叼子弹概率"].AsFloat;

		return DropFirevalue;
	}

	public virtual void SetEffect(){

		GameValue.AddNewBird ();

		// Random.Range with ints returns 0 to 98, so a probability of 10 passes 10 times in 99;
		// the counter must also exceed GetJianGe, and a success resets it.
		if (
		    (type != 0)
		    &&(Random.Range(0,99)< DropFire())
		    &&(GameValue.GetNewBird() > GameValue.GetJianGe())
		    ) {
			
			GameValue.SetNewBirdZero();
			
			EffectID = 1;
		}

	}

	public virtual int GetEffectID(){
		return EffectID;
	}

	public virtual int GetID(){
		return json ["ID"].AsInt;
	}
	
	public virtual JSONNode GetSpriteName(){
		return json["Sprite"];

	}
	
	public virtual int GetScore(){
		return score;
	}
	
	public virtual int AccLife(){
		Life -- ;
		return Life;
	}
	
	public virtual int GetAddFireValue(){
		// Always 5, whatever the data.
		AddFireValue = 5;
		return AddFireValue;
	}
	
	float GetmoveSpeed(){
		return MoveSpeed;
	}
	
	public virtual void SetBuffSpeed(float value){
		BuffSpeed = value;
	}
	
	float GetBuffSpeed(){
		return BuffSpeed * MoveSpeed * GameValue.GetGameBuffSpeed ();
	}
	
	public virtual float GetMoveSpeed(){
		
		// With BuffSpeed 1.5, MoveSpeed 100 and a global factor of 1, this gives 150.
		return BuffSpeed * MoveSpeed * GameValue.GetGameBuffSpeed ();
	}
}
