/*
 * Serializable enum of six panel kinds, BG to UpPop, valued 0 to 5.
 */
using System;
using UnityEngine;


[Serializable()]
public enum PanelType
{
	BG, Dowm, Middle, Up, Pop, UpPop
}
