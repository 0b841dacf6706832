/*
 * Exposes a serialized ActivableImage as a scene component and forwards the image, its transitor
 * and the state calls to it, so other scripts only need a reference to this component.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Cymefen.CustomizableUI
{
	public class ActivableImageComponent : MonoBehaviour
	{
		[SerializeField]
		private ActivableImage activableImage;

		public Image Image
		{
			get
			{
				return activableImage.Image;
			}
		}

		public ImageTransitor Transitor
		{
			get
			{
				return activableImage.Transitor;
			}
			set
			{
				activableImage.Transitor = value;
			}
		}

		/// <summary>
		/// Reads and writes the sprite on the Image directly, without going through the transitor.
		/// </summary>
		public Sprite Sprite
		{
			get
			{
				return Image.sprite;
			}
			set
			{
				Image.sprite = value;
			}
		}

		public void AddTransitor(ImageTransitor transitor)
		{
			activableImage.AddTransitor(transitor);
		}

		public void SetState(bool state)
		{
			activableImage.SetState(state);
		}

		public bool CheckState(bool state)
		{
			return activableImage.CheckState(state);
		}

		/// <summary>
		/// Lets the component be passed wherever an Image is expected.
		/// </summary>
		public static implicit operator Image(ActivableImageComponent activableImageComponent)
		{
			return activableImageComponent.Image;
		}
	}
}
