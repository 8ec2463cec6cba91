/*
 * Builds the component graphs that the purchase, ad, social and promo tests run against, from
 * plain game objects. Each builder returns a holder whose fields point at the parts a test drives
 * or inspects. BuildMenu must run before BuildShop, because the shop's leaf transition takes the
 * menu's event system. Where a component reads its fields when it wakes, its object is made
 * inactive, wired, then activated, as the money text is. BuildRun makes its own event system and
 * Fabric manager, so it stands without BuildMenu.
 */
using System.Collections.Generic;
using Fabric;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The objects that the endless main menu and an endless run's death screen hold, wired as
/// their scenes wire them, for the purchase, ad, social and promo tests.</summary>
static class ServicesScene {
	/// <summary>
	/// The tag is applied before parenting, and the active state is set last. Passing false to
	/// SetParent keeps the local transform as created instead of preserving world position. A child
	/// made active under an inactive parent stays inactive in the hierarchy until that parent is
	/// activated.
	/// </summary>
	public static GameObject Make(string name, string tag = null, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Makes a new active object and returns only the added component, so callers reach the object
	/// through the component's gameObject.
	/// </summary>
	public static T Ui<T>(string name, GameObject parent = null) where T : Component {
		return Make(name, null, parent).AddComponent<T>();
	}

	public class Menu {
		public GameObject eventSystem;
		public MoneyText moneyText;
		public IAPFeedbackSpiritCreator spiritCreator;
		public Purchaser purchaser;
	}

	/// <summary>Main Menu: input switch, sound, the money text, the shop-spirit burst and the purchaser.</summary>
	public static Menu BuildMenu() {
		var menu = new Menu();
		menu.eventSystem = Make("EventSystem", "Event System");
		menu.eventSystem.AddComponent<EventSystemInputManager>();
		Make("Fabric").AddComponent<EventManager>();

		// Made inactive so the spirit and target transforms and the curve are in place before
		// MoneyText's start-up callbacks run at the activation below. The Text sits on the same
		// object, where the tests read the shown amount.
		GameObject money = Make("Money Text", "Money Text", null, false);
		money.AddComponent<Text>();
		menu.moneyText = money.AddComponent<MoneyText>();
		menu.moneyText.spirit = Make("Money Spirit").transform;
		menu.moneyText.shopSpiritTarget = Make("Shop Spirit Target").transform;
		menu.moneyText.animationMotion.curve = AnimationCurve.Linear(0, 0, 1, 1);
		money.SetActive(true);

		// The prefab gets its flying component, a trail and a child model, and then serves as the
		// pooler's prefab.
		GameObject spiritPrefab = EngineHost.Prefab("Shop Spirit");
		var spirit = spiritPrefab.AddComponent<FlyingShopSpirit>();
		spirit.trailRenderer = spiritPrefab.AddComponent<TrailRenderer>();
		spirit.model = Make("Model", null, spiritPrefab);
		GameObject creator = Make("IAP Feedback Spirits", "Feedback Spirit Spawner");
		var pooler = creator.AddComponent<Pooler>();
		pooler.poolPrefab = spiritPrefab.transform;
		menu.spiritCreator = creator.AddComponent<IAPFeedbackSpiritCreator>();
		// One pooler backs the creator. The tests expect 8 spirits active right after a reward or
		// purchase, matching the spiritsPerBatch of 8 set here.
		menu.spiritCreator.spiritPoolers = new[] { pooler };
		menu.spiritCreator.spiritsPerBatch = 8;
		menu.spiritCreator.batchCount = 2;
		Make("Pool").AddComponent<Pool>();

		menu.purchaser = Make("Purchaser").AddComponent<Purchaser>();
		return menu;
	}

	public class IapStore {
		public GameObject mainMenu, store, iapButton, overlay;
		public IAPShop iapShop;
		public LeafTransition leafTransition;
		public PurchaseableItem[] items;
	}

	/// <summary>The IAP store (hidden behind the main menu until opened), its leaf transition and its
	/// purchase overlay; an item per product the purchaser sells.</summary>
	public static IapStore BuildShop(Menu menu, params string[] itemIds) {
		var shop = new IapStore();
		shop.mainMenu = Make("Main Menu Elements");
		// The store starts inactive, and its items sit under it. The purchase test expects it
		// active only after IAPShop.Open and the leaf events.
		shop.store = Make("IAP Store", null, null, false);
		shop.iapShop = shop.store.AddComponent<IAPShop>();
		shop.items = new PurchaseableItem[itemIds.Length];
		// One item per id, each a child of the store with its own Price text. With no ids the
		// array is empty.
		for (int i = 0; i < itemIds.Length; i++) {
			shop.items[i] = Make(itemIds[i], null, shop.store).AddComponent<PurchaseableItem>();
			shop.items[i].itemId = itemIds[i];
			shop.items[i].priceText = Ui<Text>("Price", shop.items[i].gameObject);
		}
		// The leaf transition is wired to the menu's event system, the store, the IAP button's
		// icon and an inactive popup, and the shop points back at it.
		GameObject leaves = Make("Leaf Transition");
		leaves.AddComponent<Animator>();
		shop.leafTransition = leaves.AddComponent<LeafTransition>();
		shop.leafTransition.eventSystem = menu.eventSystem;
		shop.leafTransition.iapStore = shop.store;
		shop.iapButton = Make("IAP Button", null, shop.mainMenu);
		shop.leafTransition.iapButtonImage = Ui<Image>("Icon", shop.iapButton);
		shop.leafTransition.moreSpiritsPopup = Make("More Spirits Popup", null, null, false).AddComponent<MoreSpiritsPopup>();
		shop.iapShop.leafTransition = shop.leafTransition;
		// These are the elements the purchase test expects hidden while the store is open and
		// shown again after it closes.
		shop.iapShop.menuElements = new[] { shop.mainMenu };
		// The purchase overlay starts hidden, and only the activator holds it. The purchase test
		// expects it hidden again once a purchase is settled.
		shop.overlay = Make("Purchase Overlay", null, null, false);
		Make("Overlay Activator").AddComponent<IAPOverlayActivator>().overlay = shop.overlay;
		return shop;
	}

	/// <summary>What the leaf animation's events call once it covers the screen and once it ends.</summary>
	public static void PlayLeaves(IapStore shop) {
		// A frame passes before and after the two animation-event calls, so frame-driven steps of
		// the transition can run on either side of them.
		EngineHost.Frames(1);
		shop.leafTransition.HideAndShow();
		shop.leafTransition.EnableEventSystem();
		EngineHost.Frames(1);
	}

	public static int ActiveShopSpirits() {
		// FindObjectsOfType skips inactive objects, so this counts only the spirits that are
		// active.
		return Object.FindObjectsOfType<FlyingShopSpirit>().Length;
	}

	/// <summary>An endless run of the world whose ninja has just died: camera with score and death
	/// screen, generator with one piece, the saw chaser, and the death screen's panels.</summary>
	public static DeathScreen BuildRun(string worldName) {
		// A run needs its own event system and Fabric manager, since BuildRun does not call
		// BuildMenu.
		Make("EventSystem", "Event System").AddComponent<EventSystemInputManager>();
		Make("Fabric").AddComponent<EventManager>();

		GameObject player = Make("Ninja", "Player");
		player.AddComponent<Rigidbody2D>().isKinematic = true; // a dead ninja lies kinematic
		Make("Spirit Glow Effect", null, player).AddComponent<Animator>();
		var ninja = player.AddComponent<Ninja>();
		ninja.attackSplash = Make("Attack Splash").AddComponent<AttackSplash>();
		ninja.deathSpot = Make("Death Spot").AddComponent<DeathSpot>();

		// One piece prefab feeds both the sub pool and the generator's only pooler. The generator
		// carries the world name used for the high score.
		GameObject piecePrefab = EngineHost.Prefab("Piece");
		piecePrefab.AddComponent<LevelPiece>();
		var subPool = Make("Piece Pool").AddComponent<SubPool>();
		subPool.prefab = piecePrefab.transform;
		GameObject generatorObject = Make("Level Generator", "Level Generator");
		var piecePooler = generatorObject.AddComponent<LevelPiecePooler>();
		piecePooler.poolPrefab = piecePrefab.transform;
		piecePooler.pool = subPool;
		var generator = generatorObject.AddComponent<LevelGenerator>();
		generator.worldName = worldName;
		generator.levelPiecePoolers = new List<LevelPiecePooler> { piecePooler };
		Make("Saw Chaser", "Saw Chaser");

		// The score manager and the death screen share the main camera's object. The tests reach
		// the score manager with GetComponent, and the challenge test finds the death screen
		// through Camera.main.
		GameObject camera = Make("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<InfiniteScoreManager>();
		var deathScreen = camera.AddComponent<DeathScreen>();
		GameObject canvas = Make("Death Canvas");
		deathScreen.continueScreenAnimator = Ui<Animator>("Continue Screen", canvas);
		// The raycast blocker, result screen, overlay and side buttons start hidden; the score
		// canvas starts shown.
		deathScreen.continueScreenRaycastBlocker = Make("Raycast Blocker", null, canvas, false);
		deathScreen.resultScreen = Make("Result Screen", null, canvas, false);
		deathScreen.continueScreenOverlay = Make("Overlay", null, canvas, false);
		deathScreen.scoreCanvasObject = Make("Score Canvas", null, canvas);
		deathScreen.sideButtonsCanvas = Make("Side Buttons", null, canvas, false);
		deathScreen.removeAdsButton = Make("Remove Ads", null, deathScreen.sideButtonsCanvas);
		// Of the two result messages, only New High Score starts active. The old-high-score text
		// sits under the inactive No High Score object.
		deathScreen.newHighScoreObject = Make("New High Score", null, deathScreen.resultScreen);
		deathScreen.noHighScoreObject = Make("No High Score", null, deathScreen.resultScreen, false);
		deathScreen.scoreScreenScoreText = Ui<Text>("Score", deathScreen.resultScreen);
		deathScreen.oldHighScoreText = Ui<Text>("Old High Score", deathScreen.noHighScoreObject);
		return deathScreen;
	}
}
