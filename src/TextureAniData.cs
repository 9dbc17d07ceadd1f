/*
 * Serializable enums; TextureAni switches on LoopType at a sequence end and on RenderType when
 * drawing a frame.
 */
using System;
using UnityEngine;

[Serializable()]
public enum LoopType
{
	once, loop, pingpong
}

[Serializable()]
public enum GameState
{Stop, Playing, Pause}

[Serializable()]
public enum RenderType
{
	meshrender,
	Ngui
}

[Serializable()]
public enum state
{
	idle, hideing, showing
}
