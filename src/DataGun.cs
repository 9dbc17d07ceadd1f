/*
 * Describes a gun by id, an index into the hero JSON "枪" array. Ownership starts from "初始拥有" and
 * is later set by Buy. Price, bullet count, sprite, sounds and muzzle effect are re-read from JSON
 * on every call.
 */
using UnityEngine;

[System.Serializable]
public class DataGun{
	public int id;
	public bool own;
    
	public virtual void Ini(int i,JSON.JSONNode json){
        id = i;

        // Ini never clears own, so calling it again on a bought gun keeps the gun owned.
        if (json["初始拥有"].AsInt == 1) {
            own = true;
        }
	}
	public virtual JSON.JSONNode GetJson(){
		return GameJson.GetJson_Hero()["枪"][id];
	}
	public virtual int GetSell_YiJie(){
		return GetJson()["易接ID"].AsInt;
	}
	public virtual int GetSell(){
		return GetJson()["售价"].AsInt;
	}
	public virtual JSON.JSONNode GetSpriteName(){
		return GetJson()["图片"];
	}

	public virtual bool GetOwn(){
		return own;
	}

	public virtual int GetFireValue(){
		return GetJson()["子弹数量"].AsInt;
	}
	public virtual void Buy(){
		own =true;
	}
	public virtual JSON.JSONNode GetFireName(){
		return GetJson()["子弹名字"];
	}
	public virtual JSON.JSONNode GetFireMusic(){
		return GetJson()["开火音效"];
	}
	public virtual JSON.JSONNode GetFireEffectName(){
		return GetJson()["枪口特效"];
	}

	public virtual JSON.JSONNode GetChuXiao(){
		return GetJson()["促销ID"];
	}
	/// <summary>
	/// Builds the muzzle effect path under Path_Effect_Hit, the same folder that bird death effects
	/// use.
	/// </summary>
	public virtual IniPath GetIniPath(){
		IniPath _path=new IniPath();
		_path.Ini(GamePath.Path_Effect_Hit, GetFireEffectName());
		return _path;
	}
	
	public virtual IniPath GetMusicPath (){
		IniPath _path=new IniPath();
		_path.Ini( GamePath.Path_Music, GetFireMusic());
		return _path;
    }
}
