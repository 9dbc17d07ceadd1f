/*
 * A battle input component that adds nothing to GameInput.
 */
using UnityEngine;



[System.Serializable]
public class BattleInput : GameInput
{
}
