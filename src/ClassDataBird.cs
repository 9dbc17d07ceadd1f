/*
 * Keeps one bird type's variants as DataBird entries, one per element of that type's "类" JSON
 * array. Ini always rebuilds the array. CheckData rebuilds it only when the element count changes,
 * then re-applies each entry's starting-ownership flag. The combo bonus is granted only when every
 * variant is owned.
 */
using UnityEngine;

[System.Serializable]
public class ClassDataBird
{
    public DataBird[] DataBirdS;

    /// <summary>
    /// Returns the type's "奖励连击" value only when GetIsOwnAll is true, and 0 otherwise.
    /// </summary>
    public virtual int GetAddCombo(JSON.JSONNode json) {
		if(GetIsOwnAll()){
			return json["奖励连击"].AsInt;
		}
		return 0;
	}
    public virtual bool GetIsOwnAll(){
        // An empty array counts as all owned. With three variants and one unowned, the loop
        // returns false at that entry.
        for(int i=0;i<DataBirdS.Length;i++){
            if(DataBirdS[i].GetOwn()==false){
                return false;
            }
        }
        return true;
    }
    public virtual void Ini(int type,JSON.JSONNode json) {
        int count = json["类"].Count;
        DataBirdS = new DataBird[count];
        for (int i = 0; i < count;i++ ) {
            DataBirdS[i] = new DataBird();
            DataBirdS[i].Ini(type, i);
            DataBirdS[i].Check(json["类"][i]);
        }
    }
    public virtual JSON.JSONNode GetJsonType(int id) {
        return GameJson.GetJson_Hero()["bird"][id];
    }
    public virtual JSON.JSONNode GetName(int id) {
        return GetJsonType(id)["名字"];
    }
    public virtual void CheckData(int type, JSON.JSONNode json) {
        int count = json["类"].Count;
        // When the count matches, existing entries and their own flags are kept. A count change
        // discards them, so ownership falls back to the JSON defaults.
        if (DataBirdS == null || DataBirdS.Length != count) {
            Ini(type, json);
        }
        for (int i = 0; i < count; i++) {
            DataBirdS[i].Check(json["类"][i]);
        }
    }

}
