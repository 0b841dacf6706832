/*
 * Subclass of OfflineAdsFullscreen that adds a public PriceOutput text field and overrides Click.
 */
using UnityEngine.UI;

public class InAppFullscreen : OfflineAdsFullscreen
{
	public Text PriceOutput;

	public override void Click()
	{
	}

	public void Start()
	{
	}
}
