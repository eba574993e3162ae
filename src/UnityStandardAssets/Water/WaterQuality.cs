/*
 * Water quality levels, listed high to low but numbered upward from Low.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
	public enum WaterQuality
	{
		High = 2,
		Medium = 1,
		Low = 0,
	}
}
