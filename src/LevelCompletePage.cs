/*
 * Holds one static flag, isBonusLevel, which outlives scene loads.
 */
using UnityEngine;

public class LevelCompletePage : MonoBehaviour
{
	public static bool isBonusLevel;
}
