using UnityEngine;

/// <summary>
/// The running game: which machine is being played, how numbers are shown, and the credit pack
/// prizes are measured in.
/// </summary>
public class Game
{
	public const string numberFormatInt = "#,0";

	public static string levelName
	{
		get { return LevelManager.CurrentLevel != null ? LevelManager.CurrentLevel.levelName : string.Empty; }
	}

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
