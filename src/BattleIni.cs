/*
 * Preloads battle assets while a loading bar advances. BattleIni.Ini builds the model and sound
 * path lists from the player data. A coroutine then instantiates and despawns one model per frame,
 * and a second coroutine loads one audio clip per frame. IniEnd is called after the last clip.
 * IniPath holds a folder path and an asset name for each item.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using JSON;


[System.Serializable]
public class IniPath {
	public string path;
	public string name;
	public virtual void Ini(string _path,string _name)
	{
		path = _path;
		name = _name;
	}
	public virtual void IniJson(string _path,JSONNode _name)
	{
		path = _path;
		// The name is taken from the node's "name" field.
		name = (string)_name["name"];
	}
	public virtual void IniObj(int id, Transform UIObjTr)
	{
		// The model is created under UIObjTr and at once handed to GTool.Despawner, so it is
		// loaded without staying in the scene.
		Transform newTr = GTool.addChild(path, name, UIObjTr, 0, UIObjTr);
		GTool.Despawner(newTr);
	}
	public virtual void GetClip()
	{
		// Path and name are joined with no separator, so path must end with its own.
		Music.GetClip( path + name);
	}
}



[System.Serializable]
public class BattleIni : GameIni
{
	/// <summary>
	/// Reused as the loop bound for each list in turn.
	/// </summary>
	private int count;
	public List<IniPath> ModelPath = new List<IniPath>();
	public List<IniPath> MusicPath = new List<IniPath>();
	
	public PlayerData myPlayerData;
	
	public int modelcount;
	public int nowloadmodelcount;
	public int musiccount;
	public int nowloadmusiccount;
	
	public float bili;
	
	public override void Ini()
	{
		// Player data must be loaded before the path lists are built, and the counts are read
		// after the lists are built.
		base.Ini();
		myPlayerData = GAMEDATA.GetPlayerData();
		GetModelPath();
		GetMusicPath();
		modelcount = ModelPath.Count;
		musiccount = MusicPath.Count;
		CoIni();
	}
	
	public virtual void CoIni()
	{
		StartCoroutine_Auto(IniModel());
	}
	
	public override void IniEnd()
	{
		GetGM().Load_6();
	}
	public virtual void IniModelCB()
	{
		nowloadmodelcount++;
		// Adding 0.0f forces float division. Models fill 0.5 to 0.8 of the bar: for example, 3 of
		// 10 gives 0.3, then 0.5 + 0.09 = 0.59.
		bili = nowloadmodelcount / (modelcount + 0.0f);
		bili = 0.5f + 0.3f * bili;
        bili = Mathf.Clamp(bili, 0.5f, 0.8f);
        SetBili("加载模型", bili);
	}
	public virtual void IniMusicCB()
	{
		nowloadmusiccount++;
		// Sounds fill 0.8 to 0.9: for example, 2 of 4 gives 0.5, then 0.85.
		bili = nowloadmusiccount / (musiccount + 0.0f);
		bili = 0.8f + 0.1f * bili;
        bili = Mathf.Clamp(bili, 0.8f, 0.9f);
        SetBili("加载音效", bili);
		
	}
	public virtual void SetBili(string loadlog, float _bili)
	{
        GetUI().SetLoadValue(_bili, loadlog);
	}
	public virtual void GetModelPath()
	{
		//ini Bird
		int i;
		JSONNode _json = null;
		int j;
		int n;
		_json = GameJson.GetJson_Hero();
        count = this.myPlayerData.AllDataBirdS.Length;
		for (i = 0; i < count; i++) {
			n = this.myPlayerData.AllDataBirdS[i].DataBirdS.Length;
            for (j = 0; j < n; j++) {
				
                // Each bird adds two model paths (variants 0 and 1), and each gun and each player
                // adds one.
                ModelPath.Add(myPlayerData.AllDataBirdS[i].DataBirdS[j].GetIniPath(0));
                ModelPath.Add(myPlayerData.AllDataBirdS[i].DataBirdS[j].GetIniPath(1));
					
   			}
		}
		//ini Gun
		count = this.myPlayerData.AllDataGun.Length;
		for (i = 0; i < count; i++) {
            ModelPath.Add(myPlayerData.AllDataGun[i].GetIniPath());
		}
		//ini Player
		count = this.myPlayerData.AllPlayer.Length;
		for (i = 0; i < count; i++) {
            ModelPath.Add(myPlayerData.AllPlayer[i].GetIniPath());
		}
	}
	public virtual void GetMusicPath()
	{
		//ini Bird
		int i;
		JSONNode _json = null;
		int j;
		int n;
		
		_json = GameJson.GetJson_Hero();
        count = this.myPlayerData.AllDataBirdS.Length;

		for (i = 0; i < count; i++) {
			n = this.myPlayerData.AllDataBirdS[i].DataBirdS.Length;
            for (j = 0; j < n; j++) {
				
                 // Each bird adds two sound paths and each gun adds one. Players add none.
                 MusicPath.Add(myPlayerData.AllDataBirdS[i].DataBirdS[j].GetMusicPath(0));
                 MusicPath.Add(myPlayerData.AllDataBirdS[i].DataBirdS[j].GetMusicPath(1));
					
   			}
		}
		//ini Gun
		count = this.myPlayerData.AllDataGun.Length;
		for (i = 0; i < count; i++) {
            MusicPath.Add(myPlayerData.AllDataGun[i].GetMusicPath());
		}

	}
	public virtual IEnumerator IniModel()
	{
		int i;
		int mycount = ModelPath.Count;
	
		for (i = 0; i < mycount; i++) {
			ModelPath[i].IniObj(i,UIObjTr);
			IniModelCB();
			// Yields once per model so that the bar can redraw between loads.
			yield return null;
			// IniMusic starts only after the last model. If ModelPath is empty, the loop never
			// runs, so neither IniMusic nor IniEnd is reached.
			if (i == mycount - 1) {
				StartCoroutine_Auto(IniMusic());
				break;
			}
		}
	}
	public virtual IEnumerator IniMusic()
	{
		int i = 0;
		int mycount = MusicPath.Count;
		
		for (i = 0; i < mycount; i++) {
            MusicPath[i].GetClip();
            IniMusicCB();
			yield return null;
            // If MusicPath is empty, IniEnd is never called.
            if (i == mycount - 1)
			{
                IniEnd();
                break;
			}
		}
	}
	public virtual void ResoudMusic()
	{

	}
	
}
