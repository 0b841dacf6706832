/*
 * Base entry keyed by element type; IsEmpty returns true unless a subclass overrides it.
 */
using System;
using UnityEngine;

namespace Cymefen.CustomizableUI
{
	[Serializable]
	public class RelatedEntity
	{
		[SerializeField]
		protected CUIElementType type;

		public CUIElementType Type
		{
			get
			{
				return type;
			}
		}

		public virtual bool IsEmpty()
		{
			return true;
		}
	}
}
