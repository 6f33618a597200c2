using UnityEngine;

/// <summary>
/// The menu's shop: the coin and gem balance, and the next clip-size and fire-rate upgrade, each
/// of whose buttons is enabled only when the coins cover it.
/// </summary>
public class ShopManager : MonoBehaviour {
	
	public UILabel plusCoinsLabel, plusGemsLabel;
	public UILabel coinsLabel, clipSizeCostLabel, fireRateCostLabel;
	public UIButton clipSizeButton, fireRateButton;
	
	void Start () {
		updateUpgradeCosts();
	}
	
	public void initPlusCoins() {
		plusCoinsLabel.text = Globals.totalMoney.ToString();
		plusGemsLabel.text = Globals.totalGems.ToString();
	}
	
	public void updateUpgradeCosts() {
		coinsLabel.text = Globals.totalMoney.ToString();
		int clipSizeCost = upgradeCost(Globals.clipSizeLevel);
		int fireRateCost = upgradeCost(Globals.fireRateLevel);
		clipSizeCostLabel.text = clipSizeCost.ToString();
		fireRateCostLabel.text = fireRateCost.ToString();
		clipSizeButton.isEnabled = Globals.totalMoney >= clipSizeCost;
		fireRateButton.isEnabled = Globals.totalMoney >= fireRateCost;
	}
	
	/// <summary>
	/// Each level costs 500 coins more than the one before.
	/// </summary>
	private int upgradeCost(int level) {
		return 500 * (level + 1);
	}
}
