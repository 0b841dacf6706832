using System;
using UnityEngine;
using UnityEngine.UI;

namespace Cymefen.CustomizableUI
{
	/// <summary>
	/// An Image with the transitor that gives it its active or inactive look.
	/// </summary>
	[Serializable]
	public class ActivableImage
	{
		[SerializeField]
		private Image image;
		[SerializeField]
		private ImageTransitor transitor;

		public Image Image
		{
			get
			{
				return image;
			}
		}

		public ImageTransitor Transitor
		{
			get
			{
				return transitor;
			}
			set
			{
				transitor = value;
			}
		}

		public void AddTransitor(ImageTransitor transitor)
		{
			this.transitor = this.transitor + transitor;
		}

		public void SetState(bool state)
		{
			transitor.SetState(image, state);
		}

		public bool CheckState(bool state)
		{
			return transitor.CheckState(image, state);
		}
	}
}
