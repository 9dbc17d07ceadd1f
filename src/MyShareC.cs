/*
 * Wraps a ShareSDK component behind one shared MyShare instance, used to build and show share
 * content. Callers get the instance from GetThis, build a Hashtable with GetContent, and pass it
 * to SendToShareMenu or SendToShareView. Log text goes out through the callback that SetLOGCB
 * stores. MyShareC2 supplies overridable Start and Update, which lets MyShare override Start to
 * pick up a ShareSDK already attached to its object.
 */
using UnityEngine;  
using System;
using System.Collections;  
using cn.sharesdk.unity3d;  

public class MyShare:MyShareC2{
	public static MyShare share;
	public Action<string> LogCB;
	public ShareSDK ssdk;
	
	/// <summary>
	/// Each text argument goes through GetString, so a null or empty argument is replaced by the
	/// built-in default. The url and siteUrl entries both get the value from GameValue.GetDownURL.
	/// </summary>
	public static Hashtable GetContent(string Content,string image,string title,string description,string musicUrl){
	Hashtable content = new Hashtable();  
        content["content"] = GetString(Content,"this is a test string");  
        content["image"] = GetString(image,"http://img.baidu.com/img/image/zhenrenmeinv0207.jpg");
        content["title"] = GetString(title,"test title");
        content["description"] = GetString(description,"test description");
        string url=GameValue.GetDownURL();
        content["url"] = url;
        content["type"] = "2";
        content["siteUrl"] = url;
        content["site"] = "猎龙高手";
        content["musicUrl"] = "http://mp3.mwap8.com/destdir/Music/2009/20090601/ZuiXuanMinZuFeng20090601119.mp3";
        return content;
		}

        public static string SaveJPG()
        {
            Application.CaptureScreenshot("screen.png");
            // Returns the path under persistentDataPath that matches the file name passed to
            // CaptureScreenshot.
            return Application.persistentDataPath + "/screen.png";
        }
	
        /// <summary>
        /// Returns test unless it is null or empty, otherwise Moren; for example, GetString("",
        /// "test title") gives "test title".
        /// </summary>
        public static string GetString(string test,string Moren){
	string str=null;
	if(test!=null && test!=string.Empty)str=test;
	else str=Moren;
	return str;
}

/// <summary>
/// Looks for a MyShare on the object named "Share". If there is none, it creates a new MyShare
/// object and adds a ShareSDK component to it, handed on to ssdk at once.
/// </summary>
public static MyShare GetThis(){
	if(share==null){
		GameObject shareObject=GameObject.Find("Share");
		if(shareObject!=null)share=(MyShare)shareObject.GetComponent(typeof(MyShare));
		if(share==null){
		// An object created here gets its ShareSDK on the next line, because the Start override
		// would find no ShareSDK to pick up.
		share=(MyShare)GTool.addChildNull((Transform)null,"MyShare","MyShare");
		share.ssdk=(ShareSDK)share.gameObject.AddComponent(typeof(ShareSDK));
		}
	}
	return share;
}

/// <summary>
/// Does nothing until SetLOGCB has stored a callback.
/// </summary>
public virtual void SendLog(string str){
	
	if(LogCB!=null)LogCB(str);
}

/// <summary>
/// Replaces any earlier callback, so only one listener is kept.
/// </summary>
public virtual void SetLOGCB(Action<string> logcb){
	LogCB=logcb;
}

/// <summary>
/// Picks up the ShareSDK component on this object (a MyShare placed in the scene).
/// </summary>
public override void Start () {  
        ssdk = (ShareSDK) gameObject.GetComponent(typeof(ShareSDK));  
    }
	
/// <summary>
/// Both send methods call ShowShareMenu. ssdk must already be set by Start or GetThis, or the call
/// throws a NullReferenceException.
/// </summary>
public virtual void SendToShareMenu(Hashtable content){ssdk.ShowShareMenu(content);}

public virtual void SendToShareView(Hashtable content)=> ssdk.ShowShareMenu(content);

public virtual void ShareContent(Hashtable content,PlatformType p){
    }
	
public virtual void SetShareResultHandler(Action<ResponseState, PlatformType, Hashtable, Hashtable, bool> CB){
    }
public virtual void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo,Hashtable error, bool end){
	}
public virtual void GetFriends(PlatformType p){} 
	
}

public class MyShareC2: MonoBehaviour {
	public virtual void Start () {
    }
   public virtual void Update () {
   }
}
