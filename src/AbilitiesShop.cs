/*
 * Keeps per-skin ability progress in PlayerPrefs and drives the upgrade shop UI. LoadPlayerPrefs
 * reads the active skin index (the "activeskin" key that SkinsShop writes), then reads each
 * ability's level and bought flag under keys ending in that index. Upgrade charges through the
 * game manager, raises one level and saves. UpdateScreen redraws bars and prices; it runs every
 * frame and also on Awake, OnEnable and Start.
 */
using UnityEngine;
using Deadline;
using Deadline.Shop;

public class AbilitiesShop : MonoBehaviour
{
	public bool isStat;
	public BuyableAbility[] buyableAbilities;
	public UpgradableAbility[] upgradableAbilities;

	public int id;

	public StatAbility[] stats;


	void Awake()
	{
		LoadPlayerPrefs();
		UpdateScreen();
	}
	void OnEnable()
	{
		LoadPlayerPrefs();
		UpdateScreen();
	}
	void Start()
	{
		LoadPlayerPrefs();
		UpdateScreen();
	}

	void LoadPlayerPrefs()
	{
		// Every later key and every levelsStart/levelsMax lookup uses this index, so each skin
		// keeps its own ability levels.
		id = PlayerPrefs.GetInt("activeskin", 0);

		foreach (UpgradableAbility ua in upgradableAbilities) {
				ua.ability.level = PlayerPrefs.GetInt("Ability_" + ua.ability.GetType().FullName + "_level"+id );
				ua.ability.UpdateLevel();
		}
		foreach (BuyableAbility ba in buyableAbilities)
		{
				// A missing key reads as 0, so an ability counts as unbought until 1 is saved for
				// it, and each unbought ability gets this shop added as a deactivator.
				ba.bought = PlayerPrefs.GetInt("Ability_" + ba.ability.GetType().FullName + "_bought"+id ) == 0 ? false : true;
			if(!ba.bought)
				ba.ability.AddDeactivator(this);

		}
		foreach (UpgradableAbility ua in upgradableAbilities) {
			// A stored level below the skin's starting level is raised to it: stored 0 with
			// levelsStart[id] of 2 becomes 2, while higher stored levels stay.
			if(ua.ability.level < ua.levelsStart[id])
				ua.ability.level = ua.levelsStart[id];
			ua.ability.UpdateLevel();
		}
	}

	void SavePlayerPrefs()
	{
		foreach (UpgradableAbility ua in upgradableAbilities)
		{
				PlayerPrefs.SetInt("Ability_" + ua.ability.GetType().FullName + "_level"+id, ua.ability.level);
		}
		foreach (BuyableAbility ba in buyableAbilities)
		{
				PlayerPrefs.SetInt("Ability_" + ba.ability.GetType().FullName + "_bought"+id, ba.bought == false ? 0 : 1);
		}
	}

	public void Upgrade(int index)
	{
		UpgradableAbility ua = upgradableAbilities[index];
		Ability ability = ua.ability;
		if (ability.level < ua.levelsMax[id])
		{
			// Moving up from level n costs levelsPrices[n], so levels stop at whichever is lower,
			// levelsMax[id] or the number of prices.
			if (ability.level < ua.levelsPrices.Length) {
				int level = ability.level;
				if (LANRIDOR.GameManager.Instance.Buy(ua.levelsPrices [level])) {
					ability.level++;
					ability.UpdateLevel ();
					GBNHZshow.Instance.Show ("upgrade");
					StatAbility stat = ability as StatAbility;
					if (stat != null) {
						stat.UpdateToMaxValue ();
					}
					SavePlayerPrefs ();
					int i = PlayerPrefs.GetInt ("abilitiesUpgradesCount"+id) + 1;
					PlayerPrefs.SetInt ("abilitiesUpgradesCount"+id, i);
				}
			}
			UpdateScreen();
		}
	}

	void Update()
	{
		UpdateScreen();
	}

	void UpdateScreen()
	{

		foreach (UpgradableAbility ua in upgradableAbilities)
		{
			Ability ability = ua.ability;
			ua.bar.Fill = ability.level;
			if (ability.level >= ua.levelsPrices.Length) {
				ua.buyButton.SetActive(false);
				ua.priceText.gameObject.SetActive(false);
			} else {
				ua.buyButton.SetActive(true);
				ua.priceText.gameObject.SetActive(true);
				ua.priceText.text = ua.levelsPrices[ability.level].ToString();
			}
		}

	}
}
