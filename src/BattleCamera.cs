/*
 * A battle-scene camera that adds nothing to GameCamera.
 */
using UnityEngine;


[System.Serializable]
public class BattleCamera : GameCamera
{
}
