/*
 * Bit flags that combine. HasFlag is true only when every bit of flag is set, so HasFlag(None) is
 * always true.
 */
using System;

namespace Cymefen.CustomizableUI
{
	[Flags]
	public enum ImageTransition
	{
		None = 0,
		ColorTint = 1,
		SpriteSwap = 2,
		Animation = 4,
		Scale = 8
	}

	public static class ImageTransitionExtension
	{
		public static bool HasFlag(this ImageTransition transition, ImageTransition flag)
		{
			return (transition & flag) == flag;
		}
	}
}
