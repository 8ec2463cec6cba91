/*
 * Builds the Map and two level scenes in code and checks buying power-ups with karma, picking them
 * in the inventory, and their effect in the levels. The constructor registers scene builders.
 * Every scene instantiates the shared Power Up Manager prefab; the Map adds a karma display, a
 * shop selector with shield and wings items and a hidden inventory, and each level adds a camera
 * with a shield symbol, a ninja and spikes. The Map builder reassigns the test's fields on each
 * load, so tests read them only after OpenMapShop. Each test goes from the map to a level through
 * LoadingScreen and checks stored amounts, the symbol and whether spikes kill the ninja.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 11: the map's karma shop, the inventory, and the bought power-up acting in the next level.</summary>
public class KarmaShopTests : GameTest {
	/// <summary>
	/// The shield prefab's transform; the manager, shop item, inventory toggle and level symbol all
	/// refer to this same object.
	/// </summary>
	readonly Transform shield;
	readonly GameObject managerPrefab;
	/// <summary>
	/// Reassigned by the Map builder each time the map loads.
	/// </summary>
	MapKarmaManager karma;
	Shop shop;
	ShopPowerUpSelector selector;
	ShopPowerUp shieldItem, wingsItem;
	Inventory inventory;

	public KarmaShopTests() {
		EngineHost.RegisterScenes("Start", "Level 1", "Level 2", "Map");
		// LoadingScreen.instance, used by the tests to change scenes, comes from this object.
		var boot = new GameObject("Persistent");
		boot.AddComponent<LoadingScreen>();
		boot.AddComponent<Fabric.EventManager>();

		// The story power-up: a shield that follows the ninja and takes one hit.
		GameObject shieldPrefab = EngineHost.Prefab("Shield");
		// The DamageShield's particles and burstParticles are the same ParticleSystem.
		var damageShield = shieldPrefab.AddComponent<DamageShield>();
		damageShield.followTarget = shieldPrefab.AddComponent<FollowTarget>();
		damageShield.particles = damageShield.burstParticles = shieldPrefab.AddComponent<ParticleSystem>();
		shield = shieldPrefab.transform;
		Transform wings = EngineHost.Prefab("Wings").transform;

		// Every scene holds this prefab; the first copy lives on.
		managerPrefab = EngineHost.Prefab("Power Up Manager");
		var manager = managerPrefab.AddComponent<PowerUpManager>();
		// Owned power-ups are listed with the shield first and the wings second.
		manager.ownedPowerUps = new[] { new OwnedPowerUp { powerUpPrefab = shield }, new OwnedPowerUp { powerUpPrefab = wings } };
		manager.metaScenes = new[] { "Start", "Map" };

		EngineHost.RegisterSceneBuilder("Map", () => {
			Object.Instantiate(managerPrefab);
			karma = new GameObject("Karma").AddComponent<MapKarmaManager>();
			karma.karmaText = karma.gameObject.AddComponent<Text>();
			// The karma display's animation speed is set to 200.
			karma.animationSpeed = 200;

			shop = new GameObject("Shop", typeof(RectTransform)).AddComponent<Shop>();
			var scroll = new GameObject("Power Up Scroll", typeof(RectTransform));
			scroll.transform.SetParent(shop.transform);
			selector = scroll.AddComponent<ShopPowerUpSelector>();
			shop.powerUpSelector = selector;
			selector.mapKarmaManager = karma;
			selector.lerpSpeed = 10;
			selector.scrollParent = (RectTransform)scroll.transform;
			selector.sbAnimator = scroll.AddComponent<Animator>();
			selector.priceText = new GameObject("Price", typeof(Text)).GetComponent<Text>();
			selector.powerUpText = new GameObject("Name", typeof(Text)).GetComponent<Text>();
			// The shield item sits at x 0 for 100 karma, and the wings item at x 100 for 150.
			shieldItem = ShopItem(shield, 100, 0);
			wingsItem = ShopItem(wings, 150, 100);

			var hidden = new GameObject("Inventory");
			// The inventory object starts inactive and is shown only by Activate.
			hidden.SetActive(false);
			inventory = hidden.AddComponent<Inventory>();
			inventory.referencePosition = (RectTransform)new GameObject("Slot", typeof(RectTransform)).transform;
			inventory.columns = 3;
			// The shield comes first, so tests use powerUps[0] to toggle it.
			inventory.powerUps = new[] { InventoryItem(shield), InventoryItem(wings) };
		});

		// One builder serves both levels, so Level 1 and Level 2 hold identical objects.
		System.Action level = () => {
			Object.Instantiate(managerPrefab);
			new GameObject("Keyboard Level Change").AddComponent<ChangeLevelsViaKeyboard>();
			var camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			var symbols = new GameObject("Power Up Symbols");
			symbols.transform.SetParent(camera.transform);
			var symbol = new GameObject("Shield Symbol").AddComponent<PowerUpSymbol>();
			symbol.transform.SetParent(symbols.transform);
			symbol.textMesh = symbol.gameObject.AddComponent<TextMesh>();
			symbol.powerUpPrefab = shield;
			// The symbol starts inactive, so it is visible only when shown during the level.
			symbol.gameObject.SetActive(false);
			symbols.AddComponent<PowerUpSymbols>().powerUpSymbols = new[] { symbol };

			var ninja = new GameObject("Ninja") { tag = "Player" };
			ninja.AddComponent<Rigidbody2D>().isKinematic = true;
			ninja.AddComponent<BoxCollider2D>();
			new GameObject("Spirit Glow Effect").transform.SetParent(ninja.transform);
			// The glow child and its Animator exist before the Ninja component is added.
			ninja.transform.Find("Spirit Glow Effect").gameObject.AddComponent<Animator>();
			ninja.AddComponent<Ninja>().attackSplash = new GameObject("Attack Splash").AddComponent<AttackSplash>();

			var spikes = new GameObject("Spikes");
			// The spikes start 20 units away and only reach the ninja through SpikeTheNinja.
			spikes.transform.position = new Vector3(20, 0, 0);
			spikes.AddComponent<BoxCollider2D>().isTrigger = true;
			spikes.AddComponent<Spikes>();
		};
		EngineHost.RegisterSceneBuilder("Level 1", level);
		EngineHost.RegisterSceneBuilder("Level 2", level);
	}

	/// <summary>
	/// Creates a shop entry under the selector and registers it in the selector's list, with its
	/// anchored x setting its place in the scroll.
	/// </summary>
	ShopPowerUp ShopItem(Transform powerUp, int price, float x) {
		var go = new GameObject(powerUp.name + " Item", typeof(RectTransform));
		go.transform.SetParent(selector.transform);
		var item = go.AddComponent<ShopPowerUp>();
		item.price = price;
		item.powerUpPrefab = powerUp;
		item.quantityText = go.AddComponent<Text>();
		item.rectTransform = (RectTransform)go.transform;
		item.rectTransform.anchoredPosition = new Vector2(x, 0);
		item.animator = go.AddComponent<Animator>();
		item.sbAnimation = powerUp.name;
		selector.powerUps.Add(item);
		return item;
	}

	/// <summary>
	/// Creates an inventory toggle for a power-up that starts in its off colour.
	/// </summary>
	InventoryPowerUp InventoryItem(Transform powerUp) {
		var go = new GameObject(powerUp.name + " Toggle", typeof(RectTransform));
		go.transform.SetParent(inventory.transform);
		var item = go.AddComponent<InventoryPowerUp>();
		item.powerUp = powerUp;
		item.offColor = Color.gray;
		item.onColor = Color.white;
		item.buttonImage = go.AddComponent<Image>();
		item.buttonImage.color = item.offColor;
		item.glowImage = new GameObject("Glow", typeof(Image)).GetComponent<Image>();
		item.quantityText = new GameObject("Quantity", typeof(Text)).GetComponent<Text>();
		return item;
	}

	/// <summary>
	/// Loads the map, then shows and sets up the shop; the two-frame waits let each step take
	/// effect before the tests read texts.
	/// </summary>
	void OpenMapShop() {
		LoadingScreen.instance.ActivateToMap();
		EngineHost.Frames(2);
		// The section opener shows the shop, and its button fills in the owned amounts.
		shop.gameObject.SetActive(true);
		shop.Setup();
		EngineHost.Frames(2);
	}

	/// <summary>
	/// Moves the spikes onto the ninja and waits two frames for the hit to resolve.
	/// </summary>
	Ninja SpikeTheNinja() {
		var ninja = Object.FindObjectOfType<Ninja>();
		GameObject.Find("Spikes").transform.position = ninja.transform.position;
		EngineHost.Frames(2);
		return ninja;
	}

	[Fact]
	public void KarmaBuysAShieldThatGuardsTheNinjaInTheNextLevel() {
		// 260 karma: the second tap on wings buys it (110 left), and the second tap on the shield
		// buys it (10 left); the third shield tap finds only 10 karma against a price of 100 and
		// buys nothing.
		DataManager.AddKarma(260);
		OpenMapShop();
		Assert.Equal("260", karma.karmaText.text);
		Assert.Equal("100", selector.priceText.text);

		// A tap on another item selects it; a tap on the selected one buys it.
		wingsItem.SelectPowerUp();
		EngineHost.Seconds(0.5f);
		Assert.Equal("150", selector.priceText.text);
		Assert.Equal(260, DataManager.GetKarma());
		wingsItem.SelectPowerUp();
		shieldItem.SelectPowerUp();
		EngineHost.Seconds(0.5f);
		shieldItem.SelectPowerUp();
		Assert.Equal(10, DataManager.GetKarma());
		shieldItem.SelectPowerUp();
		EngineHost.Seconds(2);
		Assert.Equal(10, DataManager.GetKarma());
		Assert.Equal("10", karma.karmaText.text);
		Assert.Equal(1, DataManager.GetPowerUpAmount("Shield"));
		Assert.Equal(1, DataManager.GetPowerUpAmount("Wings"));
		Assert.Equal("1", shieldItem.quantityText.text);

		// The shield is toggled on in the inventory before leaving the map, so entering Level 2
		// spends it (1 to 0) while the wings stay at 1.
		inventory.Activate();
		Assert.Equal("1", inventory.powerUps[0].quantityText.text);
		inventory.powerUps[0].Toggle();
		LoadingScreen.instance.Activate("Level 2");
		EngineHost.Seconds(1);

		Assert.Equal(0, DataManager.GetPowerUpAmount("Shield"));
		Assert.Equal(1, DataManager.GetPowerUpAmount("Wings"));
		var symbol = Object.FindObjectOfType<PowerUpSymbol>();
		Assert.Equal("1", symbol.textMesh.text);
		Assert.False(SpikeTheNinja().Dead);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ARestartOfTheLevelShieldsTheNinjaAgainWithoutSpendingAnother() {
		// With two shields, entering Level 2 spends one; the restart must shield the ninja again,
		// spend none, and keep the symbol hidden.
		DataManager.SetPowerUpAmount("Shield", 2);
		OpenMapShop();
		inventory.Activate();
		inventory.powerUps[0].Toggle();
		LoadingScreen.instance.Activate("Level 2");
		EngineHost.Seconds(1);
		LoadingScreen.instance.Activate(Application.loadedLevel);
		EngineHost.Seconds(1);

		Assert.Equal(1, DataManager.GetPowerUpAmount("Shield"));
		Assert.False(Camera.main.GetComponentInChildren<PowerUpSymbol>(true).gameObject.activeSelf);
		Assert.False(SpikeTheNinja().Dead);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void APowerUpWithNoneLeftIsSwitchedOffOnTheNextLevelReachedWithoutTheMap() {
		// With a single shield spent on Level 1, holding D for two frames moves to Level 2 without
		// the map, and no DamageShield may be present there.
		DataManager.SetPowerUpAmount("Shield", 1);
		OpenMapShop();
		inventory.Activate();
		inventory.powerUps[0].Toggle();
		LoadingScreen.instance.Activate("Level 1");
		EngineHost.Seconds(1);
		Input.SetKey(KeyCode.D, true);
		EngineHost.Frames(2);
		Input.SetKey(KeyCode.D, false);
		EngineHost.Seconds(1);

		Assert.Equal("Level 2", Application.loadedLevelName);
		Assert.Equal(0, DataManager.GetPowerUpAmount("Shield"));
		Assert.Null(Object.FindObjectOfType<DamageShield>());
		Assert.Empty(EngineHost.Errors);
	}
}
