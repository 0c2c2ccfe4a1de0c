using UnityEngine;

/// <summary>
/// Game-wide values.
/// </summary>
public class Game
{
	/// <summary>
	/// Credits of the $1.99 store package, the unit the vault's prizes are measured in.
	/// </summary>
	public static decimal base199CreditPackSize
	{
		get
		{
			foreach (PurchaseModel pack in PackagesManager.GetStorePackages())
			{
				if (pack.SalePrice == 1.99m)
				{
					return pack.Credits;
				}
			}
			Debug.LogError("Game: no $1.99 package in the store");
			return 0;
		}
	}
}
