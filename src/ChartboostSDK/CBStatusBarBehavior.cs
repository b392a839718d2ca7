/*
 * Three status bar handling options, each pinned to explicit integers.
 */
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBStatusBarBehavior
	{
			Ignore = 0,
			RespectButtons = 1,
			Respect = 2
	}
}
