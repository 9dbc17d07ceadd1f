// Stand-in for the 2D sprite component type that BattlePlayer keeps a (never used) field of.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour
{
}
