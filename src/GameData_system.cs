/*
 * Lazily loads and caches named JSON data resources, and holds the prefixes for resource folders.
 * Each GetJson_ accessor reads its resource through JsonRead.ir when its public cached field is
 * null and returns the cached node after that, so setting a field back to null makes the next call
 * reload it. GamePath builds nested prefixes from other static fields.
 */
using UnityEngine;
using JSON;
using System;

public static class GameJson{

public static JSONNode Json_Hero;
public static JSONNode Json_Skill;
public static JSONNode Json_Language;
public static JSONNode Json_Shop;

public static JSONNode GetJson_Hero(){
	if(Json_Hero==null)Json_Hero = JsonRead.ir("HeroData");
	return Json_Hero;
}

public static JSONNode GetJson_Skill(){
	if(Json_Skill==null)Json_Skill = JsonRead.ir("SkillData");
	return Json_Skill;
}

public static JSONNode GetJson_Language(){
	if(Json_Language==null)Json_Language = JsonRead.ir("Language");
	return Json_Language;
}

public static JSONNode GetJson_Shop(){
	if(Json_Shop==null)Json_Shop = JsonRead.ir("Shop");
	return Json_Shop;
}

}

public static class GamePath{
public static string Path_Battle_Effect;

public static string PathComponent="PathComponent/";

public static string Path_2D="2D/Prefab/";
/// <summary>
/// Static initializers run in the order they are written, so Path_2D is already set here; likewise
/// Path_Goods_Equip_Wind becomes "Goods/equip/wing/".
/// </summary>
public static string Path_2D_Battle=Path_2D+"Battle/";
public static string Path_2D_Panel=Path_2D+"Panel/";
public static string Path_2D_Item=Path_2D+"Item/";

public static string Path_Music="Musci/Sound/UI/";

public static string Path_Dragon="Dragon/";
public static string Path_DragonUI="DragonUI/";

public static string Path_Scene="Scene/Prefab/";

public static string Path_Other=String.Empty;

public static string Path_Hero="HeroModel/";

public static string Path_Effect="Effect/";

public static string Path_Effect_Hit=Path_Effect+"hit/";

public static string Path_Goods="Goods/";
public static string Path_Goods_Equip=Path_Goods+"equip/";
public static string Path_Goods_Equip_Wind=Path_Goods_Equip+"wing/";
}
