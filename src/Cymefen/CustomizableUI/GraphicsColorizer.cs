/*
 * Applies a ColorsPack to graphics tagged with element types; each color entry is written to every
 * graphic that shares its type, and SetDefaultColors applies the pack set in the inspector.
 */
using UnityEngine;

namespace Cymefen.CustomizableUI
{
	public class GraphicsColorizer : MonoBehaviour
	{
		[SerializeField]
		private ColorsPack defaultColors;
		[SerializeField]
		private RelatedGraphic[] graphic;

		public ColorsPack Colors
		{
			set
			{
				SetColors(value);
			}
		}

		public void SetDefaultColors()
		{
			SetColors(defaultColors);
		}
		
		public void SetColors(ColorsPack newColors)
		{
			// A null pack is ignored and current colors stay as they are.
			if (null == newColors)
			{
				return;
			}
			for (int j = 0; j < newColors.Colors.Length; j++)
			{
				for (int i = 0; i < graphic.Length; i++)
				{
					if (newColors.Colors[j].Type == graphic[i].Type)
					{
						// A graphic with nothing assigned is logged and skipped, and the remaining
						// graphics are still colored.
						if (graphic[i].IsEmpty())
						{
							Debug.LogErrorFormat(this, "Graphic is empty.");
						}
						else
						{
							graphic[i].Color = newColors.Colors[j].Color;
						}
					}
				}
			}
		}
	}
}
