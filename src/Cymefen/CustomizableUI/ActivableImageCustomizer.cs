/*
 * On Setup, turns a shared ImageDependenceTransitor into an ImageTransitor, adds it to the target
 * component and applies the configured starting state; the key and GameObject are exposed through
 * IUICustomizer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cymefen.CustomizableUI
{
	public class ActivableImageCustomizer : MonoBehaviour, IUICustomizer
	{
		[SerializeField]
		private string customizationKey;
		[SerializeField]
		private ActivableImageComponent activableImage;
		[SerializeField]
		private bool activeByDefault;

		public string GetCustomizationKey()
		{
			return customizationKey;
		}

		public void Setup(ImageDependenceTransitor defaultTransitor)
		{
			// The cast builds a new ImageTransitor on each call, but its data objects are the same
			// instances held by defaultTransitor; SetState follows so the starting state is
			// applied after the transitor is added.
			activableImage.AddTransitor((ImageTransitor)defaultTransitor);
			activableImage.SetState(activeByDefault);
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}
		
		private string GetRelativeSpritePrefix()
		{
			return "_inactive";
		}
	}
}
