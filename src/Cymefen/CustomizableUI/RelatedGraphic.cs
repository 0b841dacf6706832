/*
 * Pairs an element type with a UI Graphic whose color can be read and written, and counts as empty
 * when no graphic is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Cymefen.CustomizableUI
{
	[Serializable]
	public class RelatedGraphic : RelatedEntity
	{
		[SerializeField]
		private Graphic graphic;
		public Graphic Graphic
		{
			get
			{
				return graphic;
			}
		}

		public Color Color
		{
			get
			{
				return graphic.color;
			}
			set
			{
				graphic.color = value;
			}
		}

		public override bool IsEmpty()
		{
			return graphic == null;
		}
	}
}
