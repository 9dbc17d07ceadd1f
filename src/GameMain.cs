/*
 * Runs a staged startup from Awake: coroutines Load_1 to Load_4 create the subsystems and advance
 * the loading bar, yielding one frame between stages. The IniObj_* factories return null here, so
 * a subclass must override them to build the UI, scene, camera, input, pool and GameIni
 * components. Load_5 runs GameIni.Ini; Load_6, which completes the bar and calls IniEnd, is not
 * called by Load_5 or by any other method here. The touch callbacks arrive from GameInput and are
 * empty hooks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameMain : MonoBehaviour
{
	public GameUI gUI;
	public GameCamera gCamera;
	public GameScene gScene;
	public GameInput gInput;
	public GamePool gPool;
	
	public GameIni gGameIni;
	
	public HomeUIButton HUB_3D;
	
	public LayerMask InputMask;
	
	public iTween.EaseType effectType;
	public List<Boo.Lang.ICallable> IniCB = new List<Boo.Lang.ICallable>();
	// Use this for initialization
	public virtual void Awake()
	{
		Ini();
	}
	
	// Update is called once per frame
	public virtual void Start(){}
	
	public virtual void Update(){}
	//-----------------
	public virtual void Ini(){
		// Each stage starts the next coroutine before it ends, so Awake returns once the first
		// stage reaches its first yield.
		StartCoroutine(Load_1());
	}
        #region 异步加载
	public virtual IEnumerator Load_1()
	{
        // The UI is created first because every later stage reports its progress through GetUI().
        gUI = (GameUI)IniObj_UI();
		IniUI();
		GetUI().IniPanelLoad();
		GetUI().SetLoadValue(0.1f,"加载UI");
		yield return null;
		StartCoroutine(Load_2());
	}
	
	public virtual IEnumerator Load_2()
	{
		gScene = (GameScene)IniObj_Scene();
		GetUI().SetLoadValue(0.3f,"加载场景");
		yield return null;
		StartCoroutine(Load_3());
	}
	
	public virtual IEnumerator Load_3()
	{
		gCamera = (GameCamera)IniObj_Camera();
		gInput = (GameInput)IniObj_gInput();
		gPool = (GamePool)IniObj_Pool();
		gGameIni = (GameIni)IniObj_GameIni();
		GetUI().SetLoadValue(0.4f,"相机");
		yield return null;
		StartCoroutine(Load_4());
	}
	//---------------------
	public virtual IEnumerator Load_4()
	{
		// Must come after Load_3, because SetComponentGM dereferences every component and each Ini
		// may reach back to GameMain through GetGM.
		SetComponentGM();
		IniUIScene();
		IniUICamera();
		IniUIgInput();
		IniUIgPool();
		// Touch picking raycasts through the UI camera rather than Camera.main.
		GetInput().SetCamera(GetUI().GetCamera_UI());
		GetUI().SetLoadValue(0.5f,"重构世界");
		yield return null;
		Load_5();
	}
	public virtual void Load_5()
	{
		
		// GameIni.Ini reads GetUI().HUB, so the UI must already be set up.
		IniGameIni();
	}
	public virtual void Load_6()
	{
		GetUI().SetLoadValue(0.9f,"赋予生命");
		GetUI().SetLoadValue(1);
		IniEnd();
	}
	
	public virtual void IniEnd(){}
	#endregion 异步加载
        #region 初始化方法
	public virtual void SetComponentGM(){
		setComponentGM(GetUI());
		setComponentGM(GetCamera());
		setComponentGM(GetInput());
		setComponentGM(GetScene());   
		setComponentGM(GetPool());   
		setComponentGM(GetGameIni());   
	}
	/// <summary>
	/// Throws if compon is null, which happens when its factory was not overridden.
	/// </summary>
	public virtual void setComponentGM(GameComponent compon){
		compon.SetGM(this);
	}
	
	public virtual object IniObj_UI()
	{
		return null;
	}
	
	public virtual object IniObj_Scene()
	{
		return null;
	}
	public virtual object IniObj_gInput()
	{
		return null;
	}
	public virtual object IniObj_Camera()
	{
		return null;
	}
	
	public virtual object IniObj_Pool()
	{
		return null;
	}
	
	public virtual object IniObj_GameIni()
	{
		return null;
	}
	
	public virtual void IniUI(){
		GetUI().Ini();
	}
	
	public virtual void IniUIScene(){
		GetScene().Ini();
	}
	public virtual void IniGameIni(){
		GetGameIni().Ini();
	}
	
	public virtual void IniUICamera()
	{
		GetCamera().Ini();
	}
	
	public virtual void IniUIgInput()
	{
		GetInput().Ini();
		// Applied after Ini, so InputMask wins over any mask that Ini sets.
		GetInput().SetLayerMask(InputMask);
	}
	
	public virtual void IniUIgPool()
	{
		GetPool().Ini();
	}
	#endregion  初始化方法
	#region 获得方法
	public virtual GameIni GetGameIni()
	{
		return gGameIni;
	}
	
	public virtual GameUI GetUI()
	{
		return gUI;
	}
	
	public virtual GameCamera GetCamera()
	{
		return gCamera;
	}
	
	public virtual GameInput GetInput()
	{
		return gInput;
	}
	
	public virtual GameScene GetScene()
	{
		return gScene;
	}
	
	public virtual GamePool GetPool()
	{
		return gPool;
	}
	#endregion 获得方法
	#region 操作
	public virtual void OnFingerDowm( int fingerIndex , Vector2 fingerPos , GameObject obj )
	{
		
	}
	
	public virtual void OnFingerUp( int fingerIndex , Vector2 fingerPos , float timeHeldDown , GameObject obj )
	{
		
    }
	
	public virtual void OnDragBegin( int fingerIndex , Vector2 fingerPos , GameObject obj )
	{
		
    }
	
	public virtual void OnDragMove( int fingerIndex , Vector2 fingerPos , Vector2 delta , GameObject obj)
	{
		
    }
	
	public virtual void OnDragEnd( int fingerIndex , Vector2 fingerPos , GameObject obj )
	{
		
    }
	#endregion 操作

	public virtual void Main() {}
}
