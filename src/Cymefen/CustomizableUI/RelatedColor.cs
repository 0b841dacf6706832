/*
 * Pairs an element type with a PaletteColor asset and reads the color through that asset on each
 * access.
 */
using System;
using UnityEngine;

namespace Cymefen.CustomizableUI
{
	[Serializable]
	public class RelatedColor : RelatedEntity
	{
		[SerializeField]
		private PaletteColor paletteColor;

		public Color Color
		{
			get
			{
				return paletteColor.Color;
			}
		}
	}
}
