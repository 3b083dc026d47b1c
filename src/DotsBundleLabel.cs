/*
 * On start, fills the attached localized label with the dot count for the configured purchase
 * type, formatted with commas, through the localized "{0} dots" pattern.
 */
using UnityEngine;
using Utility;

[RequireComponent(typeof(LocalizedText))]
public class DotsBundleLabel : MonoBehaviour
{
    public PurchaseType purchaseType;

	private void Start()
	{
        LocalizedText localizedText = GetComponent<LocalizedText>();

        int dotAmount = Singleton<IAPManager>.Instance.DotAmountForPurchase(purchaseType);

        localizedText.SetFormatedLocalizedText("{0} dots", dotAmount.IntStringWithCommas());
	}
}
