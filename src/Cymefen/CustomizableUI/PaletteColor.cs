/*
 * Asset wrapping one Color, so transitions and packs can refer to the same shade and convert it
 * implicitly.
 */
using UnityEngine;

namespace Cymefen.CustomizableUI
{
	[CreateAssetMenu(menuName = "Composite UI/Palette color")]
	public class PaletteColor : ScriptableObject
	{
		[SerializeField]
		private Color color;

		public Color Color
		{
			get
			{
				return color;
			}
		}

		public static implicit operator Color(PaletteColor paletteColor)
		{
			return paletteColor.Color;
		}
	}
}
