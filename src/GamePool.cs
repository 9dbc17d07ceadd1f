/*
 * An empty subsystem that inherits only GameComponent's back-reference and lookups.
 */
using UnityEngine;

[System.Serializable]
public class GamePool : GameComponent
{
}
