/*
 * GameMain specialized for battle. Each IniObj_ override creates one subsystem as a child of this
 * transform through GTool.addChildNull, passing two strings. The Ini overrides pass start-up calls
 * on to the UI, scene and camera. When loading ends, IniEnd hands over to the UI.
 */
using UnityEngine;


[System.Serializable]
public class BattleMain : GameMain
{
	public override object IniObj_UI()
	{
		// The second string matches class names used in this program, such as "BattleIni" for the
		// loader.
		return GTool.addChildNull(transform, "Game_UI", "BattleUI");
	}
	
	public override object IniObj_Scene()
	{
		return GTool.addChildNull(transform, "Game_Scene", "BattleScene");
	}
	public override object IniObj_gInput()
	{
		return GTool.addChildNull(transform, "Game_Input", "BattleInput");
	}
	
	public override object IniObj_Camera()
	{
		return GTool.addChildNull(transform, "Game_Camera", "BattleCamera");
	}
	public override object IniObj_Pool()
	{
		return GTool.addChildNull(transform, "Game_Pool", "BattlePool");
	}
	public override object IniObj_GameIni()
	{
		return GTool.addChildNull(transform, "Game_Ini", "BattleIni");
	}
	public override void IniEnd()
	{
		GetUI().IniEnd();
		
	}
	public override void IniGameIni()
	{
		// IniGameIni and IniUIgInput add nothing to the base behaviour.
		base.IniGameIni();
		
	}
	//ini
	public override void IniUI()
	{
		GetUI().Ini();
	}
	public override void IniUIScene()
	{
		GetScene().Ini();
	}
	public override void IniUICamera()
	{
		GetCamera().Ini();
	}
	public override void IniUIgInput()
	{
		base.IniUIgInput();
	}
	
	//input
	public override void OnFingerDowm (int fingerIndex, Vector2 fingerPos, GameObject obj)
	{
		// Each finger and drag event goes to the UI unchanged, along with the object it touched.
		GetUI().OnFingerDowm(fingerIndex, fingerPos,obj);
	}
	public override void OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown, GameObject obj)
	{
		GetUI().OnFingerUp(fingerIndex, fingerPos, timeHeldDown,obj);
	}
	public override void  OnDragBegin(int fingerIndex, Vector2 fingerPos, GameObject obj)
	{
		GetUI().OnDragBegin(fingerIndex, fingerPos,obj);
	}
	public override void OnDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta, GameObject obj)
	{
		GetUI().OnDragMove(fingerIndex, fingerPos, delta,obj);
	}
	public override void OnDragEnd (int fingerIndex, Vector2 fingerPos, GameObject obj)
	{
		GetUI().OnDragEnd(fingerIndex, fingerPos,obj);
	}
	
	
}
