/// <summary>
/// A purchasable product: its store ID and the unlock it performs.
/// </summary>
public interface IStoreItem {
	string GetProductID ();
	void UnlockProduct ();
}
