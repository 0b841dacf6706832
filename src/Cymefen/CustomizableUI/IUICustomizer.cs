/*
 * An element identified by key, set up with a default transitor.
 */
using UnityEngine;

namespace Cymefen.CustomizableUI
{
	public interface IUICustomizer
	{
		string GetCustomizationKey();

		GameObject GetGameObject();

		void Setup(ImageDependenceTransitor defaultTransitor);
	}
}
