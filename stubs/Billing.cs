// A stand-in for the app stores' billing service, not a store: it answers unpaid; only a test's own call sets paid.
public static class Billing {
	public static bool paid;
	public static string asked;

	// True when the store reports productId paid.
	public static bool BuyAndConsume(AppStores store, string productId) {
		asked = store + " " + productId;
		return paid;
	}
}
