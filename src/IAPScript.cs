using UnityEngine;
using System.Text.RegularExpressions;

[System.Serializable]
public class IAPScript : MonoBehaviour {
	public AppStores appStore;

	/// <summary>
	/// Buys the product through the store's billing; once paid, adds the pack's coins, the number its id starts with.
	/// </summary>
	public void TryToConsumeProduct(string productId)
	{
		if(Billing.BuyAndConsume(appStore, productId))
			PlayerPrefs.SetInt("goldCoins", PlayerPrefs.GetInt("goldCoins") + int.Parse(Regex.Match(productId, "^[0-9]+").Value));
	}
}
