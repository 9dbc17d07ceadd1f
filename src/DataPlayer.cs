/*
 * Describes a character by id, an index into the hero JSON "人物" array. It follows the same
 * ownership pattern as guns: set from "初始拥有", then by Buy, and never cleared.
 */
using UnityEngine;

[System.Serializable]
public class DataPlayer{
	public int id;
	public bool own;
	public virtual void Ini(int i,JSON.JSONNode json){
		id=i;
        if (json["初始拥有"].AsInt == 1) {
            own = true;
        }
	}
	public virtual JSON.JSONNode GetJson(){
		return GameJson.GetJson_Hero()["人物"][id];
	}
	public virtual int GetSell_YiJie(){
		return GetJson()["易接ID"].AsInt;
	}
	public virtual int GetSell(){
		return GetJson()["售价"].AsInt;
	}
	public virtual JSON.JSONNode GetPrefabName(){
		return GetJson()["预制名"];
	}
	public virtual JSON.JSONNode GetSpriteName(){
		return GetJson()["图片"];
	}

	public virtual bool GetOwn(){
		return own;
	}
	public virtual void Buy(){
		own =true;//设置正式对象为拥有
	}
	/// <summary>
	/// Points at the character prefab named by "预制名" under Path_Hero.
	/// </summary>
	public virtual IniPath GetIniPath(){
		IniPath _path=new IniPath();
		_path.Ini(GamePath.Path_Hero, GetPrefabName());
		return _path;
	}
	
	//游戏结束 炸弹预制
	public virtual JSON.JSONNode GetBoomEndPrefabName(){
		return GetJson()["游戏结束_炸弹"];
	}
}
