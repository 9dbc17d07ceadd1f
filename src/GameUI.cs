/*
 * Builds the layered 2D UI: Ini loads the root UI model and starts background music, and each
 * layer slot holds at most one Panel. An IniPanel_ method returns the slot's panel when its
 * GameObject name matches the request. Otherwise it instantiates the prefab under that layer's
 * anchor, fires AnyPanelOpen, binds the panel to this GameUI and opens it. Finger and drag input
 * goes to the Dowm panel.
 */
using System;
using UnityEngine;

[Serializable]
public class GameUI : GameComponent {
	
	public GameObject Root;
	
	public Panel Panel_BG;
	
	public Panel Panel_Dowm;
	
	public Panel Panel_Middle;
	
	public Panel Panel_Up ;
	
	public Panel Panel_Pop;
	
	public Panel Panel_2DUP3D;
	
	public Panel Panel_UpPop;
	
	public CallBack AnyPanelOpen;
	
	public GameUI() {
		AnyPanelOpen = new CallBack();
	}
	
	public virtual void AddAnyPanelOpen(Boo.Lang.ICallable fun) {
		AnyPanelOpen.Add(fun);
	}
	
	public virtual void AccAnyPanelOpen(Boo.Lang.ICallable fun) {
		AnyPanelOpen.Acc(fun);
	}
	//初始化方法
	public override void Ini() {
		IniModel(GamePath.PathComponent + "UI Root", null, "HUB_UI");
		Music.PlayBGM("BGM", 1);
	}
	//第二次初始化方法
	public virtual void IniEnd() {
	}
	
	/// <summary>
	/// Loading progress goes to whatever panel sits in the Pop slot, so IniPanelLoad, which puts
	/// the panel named Panel_Load there, has to run before progress is reported.
	/// </summary>
	public virtual void SetLoadValue(float value) {
		SetLoadValueLog(value, string.Empty);
	}
	
	public virtual void SetLoadValue(float value, string log) {
		SetLoadValueLog(value, log);
	}
	
	public virtual void SetLoadValueLog(float value, string log) {
		Panel_Pop.SetValue(value, log);
	}
	
	public virtual void IniPanelLoad() {
		IniPanel_Pop("Panel_Load");
	}
	
	public virtual Camera GetCamera_UI() {
		return (Camera)this.HUB.GetHUB("相机").gameObject.GetComponent(typeof(Camera));
	}
	
	public virtual Panel GetPanel_Dowm() {
		return Panel_Dowm;
	}
	
	public virtual Panel GetPanel_Middle() {
		return Panel_Middle;
	}
	
	public virtual Panel GetPanel_Up() {
		return Panel_Up;
	}
	
	public virtual Panel GetPanel_Pop() {
		return Panel_Pop;
	}
	
	public virtual Panel GetPanel_BG() {
		return Panel_BG;
	}
	
	public virtual Panel GetPanel_UpPop() {
		return Panel_UpPop;
	}
	
	/// <summary>
	/// Maps a PanelType to the matching IniPanel_ method. A type without a case falls to default
	/// and opens nothing, and no branch targets the Panel_2DUP3D slot.
	/// </summary>
	public virtual void IniPanel(PanelType type, string name) {
		switch (type) {
			case PanelType.BG:
				IniPanel_BG(name);
				break;
			case PanelType.Dowm:
				IniPanel_Dowm(name);
				break;
			case PanelType.Middle:
				IniPanel_Middle(name);
				break;
			case PanelType.Up:
				IniPanel_Up(name);
				break;
			case PanelType.Pop:
				IniPanel_Pop(name);
				break;
			case PanelType.UpPop:
				IniPanel_UpPop(name);
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Deactivates every slot panel except target. BG and Panel_2DUP3D are left untouched, and
	/// ShowPanelAll reactivates the same five slots.
	/// </summary>
	public virtual void HidePanelAll(Panel target) {
		PanelAction(Panel_Dowm, target, false);
		PanelAction(Panel_Middle, target, false);
		PanelAction(Panel_Up, target, false);
		PanelAction(Panel_Pop, target, false);
		PanelAction(Panel_UpPop, target, false);
	}
	
	public virtual void ShowPanelAll() {
		PanelAction(Panel_Dowm, null, true);
		PanelAction(Panel_Middle, null, true);
		PanelAction(Panel_Up, null, true);
		PanelAction(Panel_Pop, null, true);
		PanelAction(Panel_UpPop, null, true);
	}
	
	/// <summary>
	/// A null slot, or one whose panel was destroyed, converts to false and is skipped rather than
	/// dereferenced.
	/// </summary>
	public virtual void PanelAction(Panel panel, Panel target, bool active) {
		if(panel && panel != target)
			panel.gameObject.SetActive(active);
	}
	
	public virtual void Hide_Pop() {
		ActivePop(Panel_Pop, false);
	}
	
	public virtual void Show_Pop() {
		ActivePop(Panel_Pop, true);
	}
	
	public virtual void ActivePop(Panel panel, bool active) {
		if(panel)
			panel.gameObject.SetActive(active);
	}
	
	/// <summary>
	/// Suppose Panel_BG is named "Bg". IniPanel_BG("Bg") returns it unchanged, while
	/// IniPanel_BG("Shop") instantiates a new panel and overwrites the field with it. The name
	/// check works because the private IniPanel renames each instance to its requested name.
	/// </summary>
	public virtual  Panel IniPanel_BG(string path) {
		if (Panel_BG && Panel_BG.gameObject.name == path) {
			return  Panel_BG;
		}
		Panel_BG = IniPanel(path, GamePath.Path_2D_Panel + path, GetBGTransform());
		return Panel_BG;
	}
	
	public virtual  Panel IniPanel_Dowm(string path) {
		if (Panel_Dowm && Panel_Dowm.gameObject.name == path) {
			return Panel_Dowm;
		}
		Panel_Dowm = IniPanel(path, GamePath.Path_2D_Panel + path, GetDowmTransform());
		return Panel_Dowm;
	}
	
	
	public virtual  Panel IniPanel_Middle(string path) {
		if (Panel_Middle && Panel_Middle.gameObject.name == path) {
			return Panel_Middle;
		}
		Panel_Middle = IniPanel(path, GamePath.Path_2D_Panel + path, GetMiddleTransform());
		return Panel_Middle;
	}
	
	public virtual  Panel IniPanel_Up(string path) {
		if (Panel_Up && Panel_Up.gameObject.name == path) {
			return Panel_Up;
		}
		Panel_Up = IniPanel(path, GamePath.Path_2D_Panel + path, GetUpTransform());
		return Panel_Up;
	}
	
	public virtual  Panel IniPanel_Pop(string path) {
		if (Panel_Pop && Panel_Pop.gameObject.name == path) {
			return Panel_Pop;
		}
		Panel_Pop = IniPanel(path, GamePath.Path_2D_Panel + path, GetPopTransform());
		return Panel_Pop;
	}
	
	public virtual Panel IniPanel_UpPop(string path) {
		if (Panel_UpPop && Panel_UpPop.gameObject.name == path) {
			return Panel_UpPop;
		}
		Panel_UpPop = IniPanel(path, GamePath.Path_2D_Panel + path, GetUpPopTransform());
		return Panel_UpPop;
	}
	
	public virtual Transform GetBGTransform () {
		return this.HUB.GetHUB("界面BG").gameObject.transform;
	}
	
	public virtual Transform GetMiddleTransform () {
		return this.HUB.GetHUB("界面Middle").gameObject.transform;
	}
	
	public virtual Transform GetPopTransform () {
		return this.HUB.GetHUB("界面Pop").gameObject.transform;
	}
	
	public virtual Transform GetUpTransform () {
		return this.HUB.GetHUB("界面Up").gameObject.transform;
	}
	
	public virtual  Transform GetDowmTransform () {
		return this.HUB.GetHUB("界面Dowm").gameObject.transform;
	}
	
	public virtual Transform GetUpPopTransform () {
		return this.HUB.GetHUB("界面UpPop").gameObject.transform;
	}

	/// <summary>
	/// Shared by every IniPanel_ method. It fires AnyPanelOpen before creating anything,
	/// instantiates the prefab at path as a child of parent, and expects that prefab to carry a
	/// Panel component.
	/// </summary>
	Panel IniPanel(string name, string path, Transform parent) {
		AnyPanelOpen.SendCallBack();
		GameObject go = null;
		Panel panel = null;
		go = GTool.addChild(path, parent) as GameObject;
		// The instance is renamed to the requested name so the slot methods recognize it on the
		// next request and return it instead of creating a duplicate.
		go.name = name;
		panel = go.GetComponent(typeof(Panel)) as Panel;
		panel.SetGameUI(this);
		// The panel's HUB lookup is the HomeUIButton on the same GameObject. Open runs last, after
		// the UI reference and HUB are both set.
		panel.HUB = go.GetComponent(typeof(HomeUIButton)) as HomeUIButton;
		panel.Open();
		return panel;
	}
	
	/// <summary>
	/// Closes every occupied slot except Panel_BG and the given panel; pass null to close all but
	/// the background. Panel.Close destroys each panel's GameObject after replaying its queued
	/// openings.
	/// </summary>
	public virtual void CloseAllPanel_NoBG(Panel pan) {
		if(Panel_Dowm && Panel_Dowm != pan) Panel_Dowm.Close();
		if(Panel_Middle && Panel_Middle != pan) Panel_Middle.Close();
		if(Panel_Up && Panel_Up != pan) Panel_Up.Close();
		if(Panel_Pop && Panel_Pop != pan) Panel_Pop.Close();
		if(Panel_2DUP3D && Panel_2DUP3D != pan) Panel_2DUP3D.Close();
		if(Panel_UpPop && Panel_UpPop != pan) Panel_UpPop.Close();
	}
	
	public virtual void ClosePanel_Dowm() {
		ClosePanel_One(Panel_Dowm);
	}
	
	public virtual void ClosePanel_Up() {
		ClosePanel_One(Panel_Up);
	}
	
	public virtual void ClosePanel_Pop() {
		ClosePanel_One(Panel_Pop);
	}
	
	public virtual void ClosePanel_Middle() {
		ClosePanel_One(Panel_Middle);
	} 
	
	public virtual void ClosePanel_BG() {
		ClosePanel_One(Panel_BG);
	}
	
	public virtual void ClosePanel_UpPop() {
		ClosePanel_One(Panel_UpPop);
	}
	
	
	public virtual void ClosePanel_One(Panel Panel) {
		if (Panel) {
			Panel.Close();
		}	
	}
	
	public virtual void ClosePanel(Panel pan) {
		closePanel(pan, Panel_Dowm);
		closePanel(pan, Panel_Up);
		closePanel(pan, Panel_Pop);
		closePanel(pan, Panel_Middle);
		closePanel(pan, Panel_BG);
		closePanel(pan, Panel_UpPop);
	}
	
	void closePanel(Panel pan, Panel target) {
		if(pan == target) target = null;
	}
	
	/// <summary>
	/// The five input handlers forward to the Dowm panel without checking it, so a Dowm panel must
	/// be loaded before input arrives.
	/// </summary>
	public virtual void OnFingerDowm(int fingerIndex, Vector2 fingerPos, GameObject obj) {
		GetPanel_Dowm().OnFingerDowm(fingerIndex, fingerPos, obj);
	}
	
	public virtual void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown, GameObject obj) {
		GetPanel_Dowm().OnFingerUp(fingerIndex, fingerPos, timeHeldDown, obj);
	}
	
	public virtual void OnDragBegin(int fingerIndex, Vector2 fingerPos, GameObject obj) {
		GetPanel_Dowm().OnDragBegin(fingerIndex, fingerPos, obj);
	}

	public virtual void OnDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta, GameObject obj) {
		GetPanel_Dowm().OnDragMove(fingerIndex, fingerPos, delta, obj);
	}
	
	public virtual void OnDragEnd(int fingerIndex, Vector2 fingerPos, GameObject obj) {
		GetPanel_Dowm().OnDragEnd(fingerIndex, fingerPos, obj);
	}
}
