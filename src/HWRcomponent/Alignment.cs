/*
 * Seven anchor positions for placing a component, plus None.
 */
using UnityEngine;

namespace HWRcomponent
{
	public enum Alignment
	{
		None,
		LeftTop,
		RightTop,
		LeftBot,
		RightBot,
		MiddleTop,
		MiddleBot
	}
}
