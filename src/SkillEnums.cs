/*
 * Declares serializable enums for skill data; none of them carries behavior.
 */
using System;
using UnityEngine;

[Serializable()]
public enum playactive
{
	/// <summary>
	/// Null is 0, so an unset field of this type reads as Null.
	/// </summary>
	Null = 0,
	
	XuanYun = 1,
	JinGu = 2,
	ChenMo = 3,
	DongJie = 4,
	WuDi = 5
}

[Serializable()]
public enum effectType
{Buff, Guanghuan, One}

[Serializable()]
public enum specialEffect
{Null, FuHuo, BiShi, QingJieShu, PoDun}

[Serializable()]
public enum attribute
{
	/// <summary>
	/// Explicit values 0 to 13 keep the stored numbers fixed if members are reordered.
	/// </summary>
	Null = 0,
	HP = 1,
	AllHP = 2,
	AD = 3,
	AP = 4,
	AR = 5,
	SR = 6,
	MoveSpeed = 7,
	AttackSpeed = 8,
	Crit=9,
	Block=10,
	BlockGailv=11,
	XiXue=12,
	HuDun=13,
	


}

[Serializable()]
public enum targetType
{
	nowTarget, oneself, attribute, Buff

}

[Serializable()]
public enum passiveTriggerType
{Attacking, Huring, attribute}//當攻擊 被攻擊 屬性判斷

[Serializable()]
public enum enemyOrI
{
	I, enemy

}

[Serializable()]
public enum skillHurtRank
{one, all}

[Serializable()]
public enum OptionKind
{
	First, Second
}
