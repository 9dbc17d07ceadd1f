/*
 * Describes one keyed UI entry: a Key string plus optional NGUI widget, particle, collider and
 * object references and a callable. HomeUIButton keeps an array of these and looks them up by Key.
 * The methods here report which references are set, pick a representative GameObject, and toggle
 * or fill the referenced widgets.
 */
using System;
using UnityEngine;

[Serializable]
public class HUB {

	public bool show = false;
	
	public string Key;
	
	public UILabel myUILabel;
	
	public UISprite myUISprite;
	
	public  UIButton myUIButton;
	
	public Boo.Lang.ICallable ButtonFun;
	
	public UITextList  textList;
	
	public  UIScrollBar myBar;
	
	public  UIGrid myGrid;
	
	public  UIScrollView myUISV;
	
	public  UIProgressBar myProBar;
	
	public  GameObject gameObject;
	
	public  ParticleSystem effect;
	
	public BoxCollider boxcollider;
	
	public  UITexture myUITexture;
	
	public bool IsUsed = false;

	public virtual bool IsKey() {
		return (string.IsNullOrEmpty(Key) ? false : true);
	}	
	
	/// <summary>
	/// Sets show to true when SerObj is the GameObject of any assigned reference. It never sets
	/// show back to false, so a later non-matching call keeps an earlier match.
	/// </summary>
	public virtual void CheckYes(System.Object SerObj) {
		bool bo = false;
		if(myUILabel && myUILabel.gameObject == SerObj) bo = true;
		if(myUISprite && myUISprite.gameObject == SerObj) bo = true;
		if(myUIButton && myUIButton.gameObject == SerObj) bo = true;
		if(textList && textList.gameObject == SerObj) bo = true;
		if(myBar && myBar.gameObject == SerObj) bo = true;
		if(myGrid && myGrid.gameObject == SerObj) bo = true;
		if(myUISV && myUISV.gameObject == SerObj) bo = true;
		if(myProBar && myProBar.gameObject == SerObj) bo = true;
		if(gameObject == SerObj) bo = true;
		if(effect && effect.gameObject == SerObj) bo = true;
		if(boxcollider && boxcollider.gameObject == SerObj) bo = true;
		if(myUITexture && myUITexture.gameObject == SerObj) bo = true;
		if(bo) show = true;
	}
	
	/// <summary>
	/// True only when no reference is assigned and ButtonFun is null; one set field makes it false.
	/// </summary>
	public virtual bool IsNull() {
		bool bo = true;
		if(myUILabel) bo = false;
		if(myUISprite) bo = false;
		if(myUIButton) bo = false;
		if(ButtonFun != null) bo = false;
		if(textList) bo = false;
		if(myBar) bo = false;
		if(myGrid) bo = false;
		if(myUISV) bo = false;
		if(myProBar) bo = false;
		if(gameObject) bo = false;
		if(effect) bo = false;
		if(boxcollider) bo = false;
		if(myUITexture) bo = false;
		return bo;
	}
	
	/// <summary>
	/// Appends one tag per assigned reference in field order, each ending in "::". With nothing
	/// assigned the result stays null rather than empty; a label plus a button gives the label tag
	/// followed by the button tag.
	/// </summary>
	public virtual string GetUseName() {
		string NameStr = null;
		if(myUILabel) NameStr += "文字::";
		if(myUISprite) NameStr += "图片::";
		if(myUIButton) NameStr += "按钮::";
		if(ButtonFun != null) NameStr += "回调::";
		if(textList) NameStr += "文章::";
		if(myBar) NameStr += "进度0::";
		if(myGrid) NameStr += "列表::";
		if(myUISV) NameStr += "进度1::";
		if(myProBar) NameStr += "进度2::";
		if(gameObject) NameStr += "物体::";
		if(effect) NameStr += "特效::";
		if(boxcollider) NameStr += "碰撞::";
		if(myUITexture) NameStr += "贴图::";
		return NameStr;
	}
	
	/// <summary>
	/// Takes the GameObject of the first assigned component in this order, label first. With none
	/// assigned the current gameObject is kept, and ButtonFun is never considered.
	/// </summary>
	public virtual void  SetgameObject() {
		if(myUILabel) gameObject = myUILabel.gameObject;
		else if(myUISprite) gameObject = myUISprite.gameObject;
		else if(myUIButton) gameObject = myUIButton.gameObject;
		else if(textList) gameObject = textList.gameObject;
		else if(myBar) gameObject = myBar.gameObject;
		else if(myGrid) gameObject = myGrid.gameObject;
		else if(myUISV) gameObject = myUISV.gameObject;
		else if(myProBar) gameObject = myProBar.gameObject;
		else if(effect) gameObject = effect.gameObject;
		else if(boxcollider) gameObject = boxcollider.gameObject;
		else if(myUITexture) gameObject = myUITexture.gameObject;
	}
	
	public virtual void SetUILabel(int value) {
		SetUILabel(value.ToString());
	}
	
	public virtual void SetUILabel(String str) {
		if(myUILabel) myUILabel.text = str;
	}
	
	public virtual void SetUISprite(String str) {
		if(myUISprite) myUISprite.spriteName = str;
	}
	
	/// <summary>
	/// When gameObject is set, only that object is toggled; otherwise each assigned component's
	/// object is toggled on its own.
	/// </summary>
	public virtual void SetActive(bool @bool) {
		if(gameObject) gameObject.SetActive(@bool);
		else {
			if(myUILabel) myUILabel.gameObject.SetActive(@bool);
			if(myUISprite) myUISprite.gameObject.SetActive(@bool);
			if(myUIButton) myUIButton.gameObject.SetActive(@bool);
			if(textList) textList.gameObject.SetActive(@bool);
			if(myBar) myBar.gameObject.SetActive(@bool);
			if(myGrid) myGrid.gameObject.SetActive(@bool);
			if(myUISV) myUISV.gameObject.SetActive(@bool);
			if(myProBar) myProBar.gameObject.SetActive(@bool);
			if(effect) effect.gameObject.SetActive(@bool);
			if(boxcollider) boxcollider.gameObject.SetActive(@bool);
			if(myUITexture) myUITexture.gameObject.SetActive(@bool);
		}
	}

	public virtual void ShowChild(int value) {
		if(gameObject) GTool.ShowChild(gameObject.transform, value);
	}
}
