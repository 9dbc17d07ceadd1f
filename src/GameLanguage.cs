/*
 * Chooses a language key from the system language and loads the font that the language JSON names
 * for it. It then fills UILabel text, or a UISprite name, from per-key entries. SetString calls
 * Init lazily, so the first lookup through it sets LanguageKey and UseFont.
 */
using UnityEngine;

using System;

public static class GameLanguage
{
	
	public static bool GetHanYu(){
		if (LanguageKey == "汉语") {
			return true;
		}
		return false;
	}
	public static int LanguageID=0;
	public static SystemLanguage ThisSystemLanguage;
	public static string LanguageKey;
	public static Font UseFont;
	public static bool isLoad=false;
	
	public static void Init(){
		isLoad=true;
		
	
		ThisSystemLanguage = Application.systemLanguage;
		// Any system language other than the four listed falls back to the English key.
		LanguageKey="英语";


		switch (ThisSystemLanguage) {
		case SystemLanguage.English:
			LanguageKey="英语";
			
			break;
		case SystemLanguage.Chinese:
			LanguageKey="汉语";
			
			break;
		case SystemLanguage.Korean:
			LanguageKey="韩语";
			
			break;
		case SystemLanguage.Japanese:
			LanguageKey="日语";
			
			break;
		}

		// "Arial" is searched for among Font objects already loaded, not loaded from Resources.
		// Any other name is loaded from the "Label/" folder. If no loaded font matches, UseFont
		// keeps its previous value.
		string value = GameJson.GetJson_Language () ["使用语言"] [0] [LanguageKey] [0];
		if(value=="Arial"){
			
			UnityEngine.Object[] fonts=Resources.FindObjectsOfTypeAll(typeof(Font));
			for(int i=0;i<fonts.Length;i++){
				Debug.Log("yes"+fonts[i].name);
				if(fonts[i].name=="Arial"){
					UseFont=fonts[i] as Font;
					break;
				}
			}
	
			
			
			
		}else{
			string path="Label/" + GameJson.GetJson_Language () ["使用语言"] [0] [LanguageKey] [0];
			UseFont =Resources.Load(path ,typeof( Font)) as Font;
			
		}


	
	}
	
	
	public static void SetString(LanguageLab target){
		
		// Only keys whose "设置" is 1 are applied, and other targets are left untouched.
		if (GameJson.GetJson_Language ()[target.key] [0]["设置"].AsInt  == 1) {
			
			
			if (isLoad == false) {
				Init ();
				
				
			}

			
		
		
			UILabel uilabel=target.uilabel ;
				if(uilabel){
					
				if (GameJson.GetJson_Language ()[target.key] [0]["字体"] != null) {
						// The font is replaced only when "字体" is present and equals 0.
						if (GameJson.GetJson_Language ()[target.key] [0]["字体"].AsInt == 0) {
							
							uilabel.trueTypeFont=UseFont;
							
						}
					}

				uilabel.text=GetString(target.key) ;
				
				}else{
					
					// When there is no label, the translated string is used as the sprite name.
					UISprite uisprite=target.uisprite;
					if(uisprite){
					uisprite.spriteName=GetString(target.key)  ;
					}
				}

			
				
		
			
		}
	}
	
	
	/// <summary>
	/// Reads using LanguageKey, so Init has to run first, as SetString ensures.
	/// </summary>
	public static JSON.JSONNode GetString(string key){
		return GameJson.GetJson_Language ()[key][0][LanguageKey] ;
	}
	
	
}
