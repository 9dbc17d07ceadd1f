/*
 * Talks to a PHP backend by posting WWWForm data from coroutines run on the PhpManage instance.
 * Each form carries the game name, taken from the SendPHPManage JSON resource that GetJSONPHP
 * loads once and caches. The player's identity is kept in PlayerPrefs under MYID: GetID returns it
 * when stored, and otherwise starts a registration request whose callback, DownPlayerID, stores
 * the new ID. Events are sent as Active codes, which are indexes looked up by name in the
 * resource's Active array. The read methods hand a response to their callback only when the
 * request had no error.
 */
using UnityEngine;
using System;
using System.Collections;
using JSON;

// ============= PlayerMain.php =======================
// 【GameName/游戏名字/是】
// 返回游戏玩家信息
// ============= GameMessage.php ======================
//【GameName/游戏名字/是】【ID/玩家ID/是】【Active/做什么/是】【Value/值/否】
// ============= GetData.php ========================== 
// 读取数据
// ============= GetGameMessage.php ======================
// 【GameName/游戏名字/是】
// 返回GameMessage.Php获取游戏数据
// GameName游戏名
public partial class PhpManage : MonoBehaviour {
private string GameName;
static string ID;

public static PhpManage phpmanage;

public virtual IEnumerator GetWWWPost(string phpname,WWWForm form,Action<JSONNode> cb){
	
	// Builds the URL from the IP and the script name; for example, phpname "PlayerMain" gives IP +
	// "/Game/PlayerMain.Php". If the request fails or cb is null, nothing further happens.
	WWW w = new WWW(GetIP()+"/Game/"+phpname+".Php",form);
	yield return w;
		if (w.error==null && cb!=null){
			JSONNode json = JsonRead.JsonParse(w.text);
			cb(json);
		}
}

public static string GetID(){
	// Registration runs asynchronously, so this call returns the current static ID, not the new
	// one; later calls read MYID once DownPlayerID has stored it.
	if(PlayerPrefs.GetString("MYID")==string.Empty)GetThis().GetPlayerID();
	else ID=PlayerPrefs.GetString("MYID");
	return ID;
}

		//注册一个玩家，并且返回它的ID
public virtual void GetPlayerID(){
		WWWForm form = new WWWForm();
		form.AddField("GameName",GetJSONPHP()["游戏名字"].ToString());
		StartCoroutine(GetWWWPost("PlayerMain",form,DownPlayerID));	
	}

public virtual void DownPlayerID(JSONNode json){
		// Takes the ID field of the first element of the response and saves it to PlayerPrefs, so
		// later GetID calls skip registration.
		ID=json[0]["ID"].ToString();
		PlayerPrefs.SetString("MYID",ID);
	}

public virtual string GetIP()=> PHPValue.IP;

public virtual string GetURL()=> GetIP()+"/Game/GameMessage.php";
public static JSONNode jsonphp;

public static JSONNode GetJSONPHP(){
	if(jsonphp==null)jsonphp = JsonRead.ir("SendPHPManage");
	return jsonphp;
}

public static void SetGameName(){
SetGameName(GetJSONPHP()["游戏名字"].ToString());
}

public static void SetGameName(string str){
	GetThis().GameName=str;
}

//管理Post数据

//直接发送游戏信息到服务器
//ID玩家ID Active活动标识 Value值
public virtual void ManageSend(string id,string Active,string Value)=> StartCoroutine(send(id,Active,Value));

public static void SetOnceValue(string str,string Value){
	// PlayerPrefs.GetInt returns 0 for a missing key, so this send happens once per key on each
	// device. The flag is set before the request starts.
	if(PlayerPrefs.GetInt(str)==0){
	PlayerPrefs.SetInt(str,1);
	Send(GetID(),GetDATAID(str).ToString(),Value);
	}
}

public static void SetValueData(string str)=> SetValueData(str, string.Empty);

/// <summary>
/// Reads the resource through JsonRead.ir on each call rather than through the cached jsonphp, then
/// scans it in order. It returns the index of the first entry whose Name matches, so a match at
/// entry 3 sends Active "3"; with no match it returns 50.
/// </summary>
public static int GetDATAID(string str){
	var data=JsonRead.ir("SendPHPManage")["Active"];
	int j=data.Count;
	for(int i=0;i<j;i++){
		if(data[i]["Name"].ToString()==str)
		return i;
	}
	return 50;
}

public static void SetValueData(string str,string str2){
	int activeId=GetDATAID(str);
	// With an empty str2 it calls the one-argument SetValue, which passes a null Value; send then
	// posts that as an empty string.
	if(str2!=string.Empty)SetValue(activeId.ToString(),str2);
	else SetValue(activeId.ToString());
}

public virtual void Getdata_Post(string str,Action<JSONNode> cb)=> StartCoroutine(getdata_Post(str,cb));

public virtual void Getdata(Action<string> cb)=> StartCoroutine(GetData(cb));

public static void SetValue(string ID)=> SetValue(ID,null);
public static void SetValue(string ID,string Value)=> Send(GetID(),ID,Value);

public static void GetPHPData(Action<string> cb)=> GetThis().Getdata(cb);
/// <summary>
/// A null ID makes send fill it in from GetID when the coroutine runs.
/// </summary>
public static void Send(string Active,string Value)=> Send(null,Active,Value);
public static void Send(string ID,string Active,string Value)=> GetThis().ManageSend(ID,Active,Value);

public virtual IEnumerator send(string id,string Active,string Value){
	if(id==null)id=GetID();
		WWWForm form = new WWWForm();
		form.AddField("GameName",GetJSONPHP()["游戏名字"].ToString());
		// The posted ID carries an "ID" prefix; for example, id "17" is sent as "ID17".
		form.AddField("ID","ID"+id);
		form.AddField("Active",Active);
		if(Value==null)Value=string.Empty;
		form.AddField("Value",Value);
		WWW w= new WWW(GetURL(),form);
		yield return w;
	}
public virtual IEnumerator getdata_Post(string str,Action<JSONNode> cb){
		WWWForm form = new WWWForm();
		form.AddField("GameName",GetJSONPHP()["游戏名字"].ToString());
		form.AddField("Value",str);
		WWW w= new WWW(GetIP()+"/Game/GetData.Php",form);
		yield return w;
		if (w.error==null && cb!=null)
		{
			// Logs the raw response text before it is parsed.
			Debug.Log("w:"+w.text);
			JSONNode json = JsonRead.JsonParse(w.text);
			 cb(json);
		}
		else Debug.Log("Error");
	}
	
public virtual IEnumerator GetData(Action<string> cb){
		WWWForm form = new WWWForm();
		form.AddField("GameName",GetJSONPHP()["游戏名字"].ToString());
		WWW w= new WWW(GetIP()+"/Game/GetGameMessage.Php",form);
		yield return w;
		if (w.error==null && cb!=null)cb(w.text);
	}
	
}
