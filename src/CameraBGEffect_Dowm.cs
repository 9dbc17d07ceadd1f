/*
 * Background effect that inherits every behaviour from CameraBGEffect unchanged.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;
[System.Serializable]
public class CameraBGEffect_Dowm : CameraBGEffect{
}
