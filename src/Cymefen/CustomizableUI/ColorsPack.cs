/*
 * Asset holding type-to-color entries that can inherit from an ancestor pack; Colors merges the
 * pack's own entries with the inherited ones, and the pack's own entry wins for each element type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Cymefen.CustomizableUI
{
	[CreateAssetMenu(menuName = "Composite UI/Color pack")]
	public class ColorsPack : ScriptableObject
	{
		[SerializeField]
		private ColorsPack ancestor;
		[SerializeField]
		private RelatedColor[] colors;
		
		public RelatedColor[] Colors
		{
			get
			{
				Dictionary<CUIElementType, RelatedColor> result = new Dictionary<CUIElementType, RelatedColor>();
				for (int i = 0; i < colors.Length; i++)
				{
					// Dictionary.Add throws if two of the pack's own entries share a type.
					result.Add(colors[i].Type, colors[i]);
				}
				if (ancestor != null)
				{
					// ancestor.Colors is merged the same way, so in a chain of packs the nearest
					// definition wins; e.g. own Background plus ancestor Background and Text gives
					// own Background and ancestor Text.
					for (int i = 0; i < ancestor.Colors.Length; i++)
					{
						if (!result.ContainsKey(ancestor.Colors[i].Type))
						{
							result.Add(ancestor.Colors[i].Type, ancestor.Colors[i]);
						}
					}
				}

				return result.Values.ToArray();
			}
		}
	}
}
