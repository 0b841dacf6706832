using UnityEngine;
using UnityEngine.UI;

namespace Cymefen.CustomizableUI
{
	/// <summary>
	/// The image and transform that ImageDependenceTransitor.UpdateViewState eases.
	/// </summary>
	public struct ObserveImage
	{
		public Image buttonImage;
		public Transform transformImage;
	}
}
