/*
 * Base for game subsystems: each keeps a GameMain back-reference set through SetGM, and GetUI,
 * GetCamera, GetScene, GetInput and GetPool forward to it, so they fail until SetGM has run. Model
 * and HUB are resolved lazily from this GameObject or set by IniModel.
 */
using UnityEngine;
[System.Serializable]
public class GameComponent : MonoBehaviour
{
	public GameMain gGameMain;

	public GameObject Model;
	public HomeUIButton HUB;
	
	public virtual void SetGM(GameMain GM)
	{
       gGameMain = GM;
    }
	
	
	public virtual GameMain GetGM()
	{
       return gGameMain;
    }
	
	public virtual GameUI GetUI()
	{
        return GetGM().GetUI();
    }
	
	public virtual GameCamera GetCamera()
	{
        return GetGM().GetCamera();
    }
	
	public virtual GameScene GetScene()
	{
        return GetGM().GetScene();
    }
	
	public virtual GameInput GetInput()
	{
        return GetGM().GetInput();
    }
	
	public virtual GamePool GetPool()
	{
        return GetGM().GetPool();
    }
	
	public virtual AnySdk GetMyAnySdk()
	{
		return MyAnySdk.GetAnySdk();
	}

	public virtual void IniObj()
	{
		
	}

	public virtual void Ini()
	{
		
	}
	
	public virtual HomeUIButton GetHUB()
	{
		if(this.HUB == null)
		    this.HUB = GetModel().GetComponent<HomeUIButton>();
        return this.HUB;
	}
	
	public virtual GameObject GetModel()
	{
		if(Model == null)
           Model = this.gameObject;
        return Model;
	}
	
	/// <summary>
	/// Builds Model from path under parent via GTool.addChild; HUB is replaced only when a child
	/// named HUBName exists, otherwise the previous HUB stays.
	/// </summary>
	public virtual void IniModel(string path, Transform parent, string HUBName)
	{
		Model = GTool.addChild(path, parent);
		if(Model.transform.Find(HUBName))
		    this.HUB = Model.transform.Find(HUBName).GetComponent<HomeUIButton>();
	}


	public virtual void Main() {}
}
