/*
 * Describes one bird variant by type (an index into the hero JSON "bird") and id (an index into
 * that type's "类" array), plus a serialized own flag. Hit sounds come from the shared type node,
 * while the sprite, price and death effect come from the variant node. The two path builders turn
 * those names into IniPath objects.
 */
using UnityEngine;

[System.Serializable]
public class DataBird
{
    public int type;
    public int id;
    public bool own;

    public virtual void Check(JSON.JSONNode json) {
        // Ownership only ever switches on here, so a bought bird stays owned even when its JSON
        // flag is 0.
        if (json["初始拥有"].AsInt==1 && own == false) {
            own = true;
        }
    }
    public virtual JSON.JSONNode GetName() {
        return GetJson()["名字"];
    }
    /// <summary>
    /// Must run before any getter, because every JSON lookup below indexes with type and id.
    /// </summary>
    public virtual void Ini(int _type, int _id) {
        type = _type;
        id = _id;        
    }
    public virtual JSON.JSONNode GetJsonType() {
        return GameJson.GetJson_Hero()["bird"][type];
    }
    public virtual JSON.JSONNode GetJson() {
        return GetJsonType()["类"][id];
    }
    public virtual JSON.JSONNode GetSpriteName() {
        return GetJson()["Sprite"];
    }

    public virtual int GetSell_YiJie() {
        return GetJson()["易接ID"].AsInt;
    }
    public virtual int GetSell() {
        return GetJson()["售价"].AsInt;
    }
    public virtual void Buy() {
        own = true;
    }
    public virtual bool GetOwn() {
        return own;
    }
    public virtual BirdIniData GetIniData() {
        BirdIniData _ini = new BirdIniData();
        _ini.type = type;
        _ini.id = id;
        return _ini;
    }

    public virtual JSON.JSONNode GetHitMusic() {
        return GetJsonType()["击中音效"];
    }
    public virtual JSON.JSONNode GetHitMaoZiMusic() {
        return GetJsonType()["帽子音效"];
    }
    public virtual JSON.JSONNode GetDieEffect() {
        return GetJson()["死亡效果"];
    }

    /// <summary>
    /// id selects the resource. 0 gives the sprite under Path_Dragon, and any other value gives the
    /// death effect under Path_Effect_Hit.
    /// </summary>
    public virtual IniPath GetIniPath(int id) {
          IniPath _path = new IniPath ();
          string _name = null;
          if (id == 0) {
                _name = GetSpriteName();
          } else {
                _name = GetDieEffect();
          }
          _path.Ini (id == 0 ? GamePath.Path_Dragon : GamePath.Path_Effect_Hit, _name);
          return _path;
    }
	
	/// <summary>
	/// 0 picks the "击中音效" sound and anything else picks "帽子音效". Both are read from the type node,
	/// so every variant of a type shares them.
	/// </summary>
	public virtual IniPath GetMusicPath (int id){
        IniPath _path=new IniPath();
        string _name=null ;
        if (id == 0) {

            _name = GetHitMusic();
        }else{
            _name= GetHitMaoZiMusic();
        }

        _path.Ini(GamePath.Path_Music, _name);
        return _path;
	}
}
