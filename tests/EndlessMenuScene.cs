/*
 * Builds the endless main menu whenever the engine host loads "Main Menu", and keeps each
 * component, text and button a test needs in a public field. Load registers the scene list and a
 * builder that stores the new instance in Current, loads the scene and steps frames before
 * returning it. The constructor fills an inactive root in a fixed order, because later builders
 * read fields set by earlier ones: the money text and popup feed the worlds, the lock, the shrine
 * and the free money button, and the selector, displayer and event system feed the shrine.
 * Activating the root last wakes all components together.
 */
using System.Collections.Generic;
using Fabric;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The endless mode's "Main Menu" scene, built and wired as the scene holds it: the world changer with its
/// upgrade reveal and the sewer's lock, the character selector and displayer, the shrine, the shop with the free money
/// button, the spirits popup, the event system, Fabric and the loading screen. Buttons call what their onClick holds.</summary>
class EndlessMenuScene {
	/// <summary>
	/// Assigned by the builder lambda registered in Load each time that builder runs, so after a
	/// reload of "Main Menu" it refers to the newly built instance.
	/// </summary>
	public static EndlessMenuScene Current;
	/// <summary>
	/// Index order matters. Each character sits at x = 300 × index in the carousel (Ninja 0,
	/// Samurai 300, Golden Ninja 600), and only index 0 starts with its lock hidden. The same names
	/// also name the displayer children, the shrine prizes and their weights.
	/// </summary>
	public static readonly string[] Characters = { "Ninja", "Samurai", "Golden Ninja" };

	public GameObject root, mainMenu, eventSystem, shrine, shop, levelUpPanel;
	public MoneyText moneyText;
	public MoreSpiritsPopup popup;
	public WorldChanger worlds;
	public WorldLevelUpAnimationEvents levelUpEvents;
	/// <summary>
	/// Each of these texts is the same object that a chained assignment hands to WorldChanger or
	/// CharacterSelector, so a test asserting on it reads exactly what the component wrote.
	/// </summary>
	public Text priceText, worldNameText, scoreText, elementText, levelUpScoreText, nameText, levelText;
	public Transform elementSlot;
	public GameObject sewerRequirement, sewerLock;
	public Button play, levelUp, next, previous, unlock, shrineButton, back, freeSummon, luckySummon, summon, select, getAtShrine, shopButton, freeMoneyButton;
	public ShrineShop shrineShop;
	public ShrineShopAnimationEvents shrineEvents;
	public CharacterSelector selector;
	public RectTransform scrollArea;
	public CharacterDisplayer displayer;
	public FreeMoneyButton freeMoney;

	/// <summary>The build list, with this builder for "Main Menu"; loads it and runs its first frame.</summary>
	public static EndlessMenuScene Load() {
		EngineHost.RegisterScenes("Start", "Main Menu", "Forest", "Sewer", "Halloween");
		// The lambda is the only place Current is set, and Load reads it only after stepping
		// frames.
		EngineHost.RegisterSceneBuilder("Main Menu", () => Current = new EndlessMenuScene());
		Application.LoadLevel("Main Menu");
		EngineHost.Frames(2);
		return Current;
	}

	EndlessMenuScene() {
		root = new GameObject("Main Menu Scene");
		// Kept inactive while wiring, so no component's Awake or OnEnable runs against a half-set
		// scene; the SetActive(true) near the end of the constructor wakes them all at once.
		root.SetActive(false);
		eventSystem = Child(root, "EventSystem");
		eventSystem.tag = "Event System";
		eventSystem.AddComponent<EventSystem>();
		eventSystem.AddComponent<EventSystemInputManager>();
		Child(root, "Fabric").AddComponent<EventManager>();
		GameObject canvas = Child(root, "Canvas");
		mainMenu = Child(canvas, "Main Menu");

		GameObject money = Child(mainMenu, "Money Text");
		money.tag = "Money Text";
		money.AddComponent<Text>();
		moneyText = money.AddComponent<MoneyText>();
		moneyText.spirit = Child(money, "Spirit Icon").transform;
		moneyText.shopSpiritTarget = Child(money, "Spirit Target").transform;
		// A straight ramp from 0 at time 0 to 1 at time 0.5, used as the money text's animation
		// motion.
		moneyText.animationMotion.curve = AnimationCurve.Linear(0, 0, 0.5f, 1);

		// Starts inactive; tests that run short of money check that it becomes active.
		GameObject popupObject = Child(canvas, "More Spirits Popup", false);
		popup = popupObject.AddComponent<MoreSpiritsPopup>();
		popup.animator = popupObject.AddComponent<Animator>();

		// The order is required. BuildWorlds reads moneyText and popup set above, BuildShrine
		// reads selector, displayer and eventSystem, and the activator below reads shrineShop, so
		// swapping these calls would wire nulls.
		BuildWorlds(Child(mainMenu, "World Changer"));
		BuildCharacters();
		BuildShrine(Child(canvas, "Shrine", false));
		BuildShop(canvas);

		var activator = Child(root, "Shrine Activator").AddComponent<ShrineActivator>();
		activator.mainMenu = mainMenu;
		activator.shrineShop = shrineShop;
		root.SetActive(true);
		// Made outside root, so it is active as soon as it is created, after the menu itself has
		// woken.
		new GameObject("Loading Screen").AddComponent<LoadingScreen>();
	}

	/// <summary>
	/// Wires the WorldChanger with its texts, buttons, level-up panel, the sewer lock and the three
	/// worlds; chained assignments make the public test fields and the component's fields the same
	/// objects.
	/// </summary>
	void BuildWorlds(GameObject go) {
		worlds = go.AddComponent<WorldChanger>();
		worlds.worldNameText = worldNameText = Child(go, "World Name").AddComponent<Text>();
		worlds.scoreBonusText = scoreText = Child(go, "Score Bonus").AddComponent<Text>();
		worlds.sewerRequirementsText = Child(go, "Sewer Requirements").AddComponent<Text>();
		worlds.priceText = priceText = Child(go, "Price").AddComponent<Text>();
		worlds.spiritCoin = Child(go, "Spirit Coin").transform;
		worlds.spiritCoinOffsetWidth = 10;
		worlds.moneyText = moneyText;
		worlds.moreSpiritsPopup = popup;
		play = ButtonOn(Child(go, "Play Button"), worlds.StartPlaying);
		levelUp = ButtonOn(Child(go, "Level Up Button"), worlds.LevelUpWorld);
		levelUp.gameObject.AddComponent<Animator>();
		worlds.levelUpButton = levelUp;
		worlds.worldButtons = new List<GameObject> { play.gameObject, levelUp.gameObject };
		// The tests show the changer wrapping: three presses of next go Forest, Sewer, Halloween
		// and back to Forest.
		next = ButtonOn(Child(go, "Next World"), () => worlds.ChangeWorld(1));
		previous = ButtonOn(Child(go, "Previous World"), () => worlds.ChangeWorld(-1));

		worlds.levelUpBackgroundAnimator = Child(go, "Level Up Background").AddComponent<Animator>();
		levelUpPanel = Child(go, "Level Up Panel");
		worlds.levelUpAnimator = levelUpPanel.AddComponent<Animator>();
		levelUpEvents = levelUpPanel.AddComponent<WorldLevelUpAnimationEvents>();
		levelUpEvents.worldChanger = worlds;
		worlds.levelUpElementParent = elementSlot = Child(levelUpPanel, "Element Slot").transform;
		// The info and score objects start inactive, and the element name and score texts live
		// inside them.
		worlds.levelUpInfoObject = Child(levelUpPanel, "Level Up Info", false);
		worlds.levelUpElementText = elementText = Child(worlds.levelUpInfoObject, "Element Name").AddComponent<Text>();
		worlds.levelUpScoreObject = Child(levelUpPanel, "Level Up Score", false);
		worlds.levelUpWorldNameText = Child(worlds.levelUpScoreObject, "World Name").AddComponent<Text>();
		worlds.levelUpScoreBonusText = levelUpScoreText = Child(worlds.levelUpScoreObject, "Score Bonus").AddComponent<Text>();

		// Forest has one upgrade group per level. The first costs 300 and reveals Saw Blades, and
		// the second costs 800 and reveals Spikes and Waste Pools, matching the tests' prices
		// "300", then "800", then "MAX" at level 3.
		MenuWorld forest = World(go, "Forest", true, Group(go, 300, "Saw Blades"), Group(go, 800, "Spikes", "Waste Pools"));
		MenuWorld sewer = World(go, "Sewer", false, Group(go, 500, "Rats"));
		// With Forest at level 1 the tests see the requirement info shown and the lock hidden;
		// once Forest reaches level 2 the info hides and the lock shows.
		sewer.requirements.worldName = "Forest";
		sewer.requirements.requiredLevel = 2;
		sewer.requirementInfo = sewerRequirement = Child(go, "Sewer Requirement Info", false);
		sewer.lockObject = sewerLock = Child(go, "Sewer Lock", false);
		var worldLock = sewerLock.AddComponent<MainMenuWorldLock>();
		worldLock.worldName = "Sewer";
		// In the tests, unlocking with 2200 money leaves 200.
		worldLock.cost = 2000;
		worldLock.moneyText = moneyText;
		worldLock.moreSpiritsPopup = popup;
		worldLock.lockHoleAnimator = Child(sewerLock, "Lock Hole").AddComponent<Animator>();
		worldLock.scoreBlockerAnimator = Child(sewerLock, "Score Blocker").AddComponent<Animator>();
		worldLock.bamAnimator = Child(sewerLock, "Bam").AddComponent<Animator>();
		// The bam animator starts disabled, unlike the lock's other animators.
		worldLock.bamAnimator.enabled = false;
		worldLock.rayCastBlocker = Child(sewerLock, "Raycast Blocker");
		GameObject lockPieces = Child(sewerLock, "Lock");
		lockPieces.AddComponent<Animator>();
		worldLock.lockSplitToPieces = lockPieces.AddComponent<SplitToPieces>();
		unlock = ButtonOn(Child(sewerLock, "Unlock Button"), worldLock.Unlock);
		worldLock.buttonAnimator = unlock.gameObject.AddComponent<Animator>();
		// List order is the order ChangeWorld steps through. Halloween's background is built
		// hidden, like Sewer's.
		worlds.worlds = new List<MenuWorld> { forest, sewer, World(go, "Halloween", false, Group(go, 500, "Pumpkins")) };
	}

	/// <summary>
	/// The name doubles as the scene name and the ambience suffix ("Ambience/Forest"). The
	/// background child "&lt;name&gt; Background" is active only when shown is true, and
	/// requirements start at their defaults.
	/// </summary>
	static MenuWorld World(GameObject parent, string name, bool shown, params LevelUpElementGroup[] groups) {
		return new MenuWorld {
			worldName = name, sceneName = name, ambienceEvent = "Ambience/" + name, background = Child(parent, name + " Background", shown),
			levelUpElements = new List<LevelUpElementGroup>(groups), requirements = new MenuWorld.Requirements()
		};
	}

	static LevelUpElementGroup Group(GameObject parent, int cost, params string[] elements) {
		var group = Child(parent, "Level Up " + cost).AddComponent<LevelUpElementGroup>();
		group.cost = cost;
		// Each element is an inactive child named after the element, so the reveal test can
		// compare the slot's child name with the element text.
		group.elements = System.Array.ConvertAll(elements, e => Child(group.gameObject, e, false));
		return group;
	}

	void BuildCharacters() {
		GameObject go = Child(mainMenu, "Character Selector");
		selector = go.AddComponent<CharacterSelector>();
		selector.snapSpeed = 10;
		selector.speedForSnap = 1;
		selector.scrollRect = go.AddComponent<ScrollRect>();
		selector.characterNameText = nameText = Child(go, "Character Name").AddComponent<Text>();
		selector.levelText = levelText = Child(go, "Character Level").AddComponent<Text>();
		// rect: true gives the object a RectTransform from construction, so the cast succeeds;
		// with a plain Transform the cast would throw InvalidCastException.
		scrollArea = selector.scrollArea = (RectTransform)Child(go, "Scroll Area", true, true).transform;
		select = ButtonOn(Child(go, "Select Button"), selector.ChangeSkin);
		getAtShrine = ButtonOn(Child(go, "Get At Shrine Button"), () => { });
		selector.playButton = select;
		selector.shrineButton = getAtShrine;
		GameObject displayerObject = Child(mainMenu, "Character Displayer");
		displayer = selector.characterDisplayer = displayerObject.AddComponent<CharacterDisplayer>();
		for (int i = 0; i < Characters.Length; i++) {
			GameObject character = Child(scrollArea.gameObject, Characters[i], true, true);
			// Slots are 300 apart, so dragging the area to -280 lands nearest Samurai's -300 slot.
			character.transform.localPosition = new Vector3(300 * i, 0, 0);
			var menuCharacter = character.AddComponent<MenuCharacter>();
			menuCharacter.rectTransform = (RectTransform)character.transform;
			menuCharacter.animator = character.AddComponent<Animator>();
			// Only index 0 (Ninja) starts with its lock inactive.
			menuCharacter.lockObject = Child(character, "Lock", i > 0);
			selector.characters.Add(menuCharacter);
			// Displayer children carry the character names, and tests identify the shown character
			// as the single active one.
			displayer.characters.Add(Child(displayerObject, Characters[i]));
		}
	}

	/// <summary>
	/// Wires the ShrineShop to the input, selector, displayer, money text and popup. It also adds
	/// the shop's buttons and one prize and weight per character, and puts the shrine button on the
	/// main menu.
	/// </summary>
	void BuildShrine(GameObject go) {
		shrine = go;
		shrineShop = go.AddComponent<ShrineShop>();
		// The tests see a paid summon take 1500 down to 500.
		shrineShop.price = 1000;
		shrineShop.buyAnimationDelay = 1;
		shrineShop.buttonAppearDelay = 0.5f;
		// The shop gets the event system object itself; tests see it inactive during a summon
		// reveal and active again after.
		shrineShop.eventSystem = eventSystem;
		shrineShop.characterSelector = selector;
		shrineShop.characterDisplayer = displayer;
		shrineShop.moneyText = moneyText;
		shrineShop.moreSpiritsPopup = popup;
		GameObject buy = Child(go, "Buy Animation");
		shrineShop.buyAnimator = buy.AddComponent<Animator>();
		shrineEvents = buy.AddComponent<ShrineShopAnimationEvents>();
		shrineEvents.shrineShop = shrineShop;
		// Swaps the shrine out for the main menu, reading the shrine field when pressed.
		back = ButtonOn(Child(go, "Back"), () => { shrine.SetActive(false); mainMenu.SetActive(true); });
		shrineShop.backAnimator = back.gameObject.AddComponent<Animator>();
		shrineShop.donateAnimator = Child(go, "Donate").AddComponent<Animator>();
		shrineShop.vortexAnimator = Child(go, "Vortex").AddComponent<Animator>();
		summon = ButtonOn(Child(go, "Summon Button"), () => shrineShop.Buy(""));
		// Free and lucky summons start hidden. The free summon shares Buy("") with the paid one,
		// while the lucky summon passes the forest world name.
		freeSummon = ButtonOn(Child(go, "Free Summon", false), () => shrineShop.Buy(""));
		luckySummon = ButtonOn(Child(go, "Lucky Summon", false), () => shrineShop.Buy(ShrineShop.forestWorldName));
		shrineShop.summonButton = summon;
		shrineShop.freeSummonAnimator = freeSummon.gameObject.AddComponent<Animator>();
		shrineShop.luckySummonAnimator = luckySummon.gameObject.AddComponent<Animator>();
		shrineShop.halloweenSummonAnimator = Child(go, "Halloween Summon", false).AddComponent<Animator>();
		shrineShop.sewerSummonAnimator = Child(go, "Sewer Summon", false).AddComponent<Animator>();
		GameObject info = Child(go, "Buy Info");
		shrineShop.buyInfo = info.AddComponent<ShrineBuyInfo>();
		shrineShop.buyInfo.animator = info.AddComponent<Animator>();
		shrineShop.buyInfo.prizeNameText = Child(info, "Prize Name").AddComponent<Text>();
		shrineShop.buyInfo.infoText = Child(info, "Info").AddComponent<Text>();
		foreach (string name in Characters) {
			var prize = Child(go, name, false).AddComponent<ShrineShopCharacter>();
			prize.particleSystems.Add(prize.gameObject.AddComponent<ParticleSystem>());
			shrineShop.prizes.Add(prize);
			// Weights are 1, 1 and 0.5 in Characters order; Golden Ninja is the only reduced one.
			shrineShop.characterProbabilities.Add(new CharacterAndProbability { characterName = name, weight = name == "Golden Ninja" ? 0.5f : 1 });
		}
		// Hides the main menu before showing the shrine, then calls InitializeShop, so the shop
		// initialises with the shrine already active.
		shrineButton = ButtonOn(Child(mainMenu, "Shrine Button"), () => { mainMenu.SetActive(false); shrine.SetActive(true); shrineShop.InitializeShop(); });
	}

	/// <summary>
	/// Sets up the flying spirit prefab and its pooler under a spirit creator, the Pool, and the
	/// shop page with its free money button.
	/// </summary>
	void BuildShop(GameObject canvas) {
		GameObject spirit = EngineHost.Prefab("Shop Spirit");
		var flying = spirit.AddComponent<FlyingShopSpirit>();
		flying.model = Child(spirit, "Model");
		flying.trailRenderer = spirit.AddComponent<TrailRenderer>();
		flying.startSpeed = 20;
		flying.deacceleration = 0.9f;
		flying.acceleration = 1.2f;
		flying.maxSpeed = 40;
		flying.chaseNinjaThreshold = 2;
		flying.idleThreshold = 1;
		GameObject creatorObject = Child(canvas, "Spirit Creator");
		var creator = creatorObject.AddComponent<IAPFeedbackSpiritCreator>();
		var pooler = Child(creatorObject, "Spirit Pooler").AddComponent<Pooler>();
		pooler.poolPrefab = spirit.transform;
		creator.spiritPoolers = new[] { pooler };
		creator.spiritsPerBatch = 4;
		creator.batchCount = 1;
		// The Pool sits under root, so it wakes with the rest of the menu.
		Child(root, "Pool").AddComponent<Pool>();

		shop = Child(canvas, "Shop", false);
		GameObject button = Child(shop, "Free Money Button");
		button.AddComponent<Image>();
		// The lambda reads freeMoney when clicked, not now. The field is assigned on the next
		// line, so by the time of any click it holds the FreeMoneyButton.
		freeMoneyButton = ButtonOn(button, () => freeMoney.GetFreeMoney());
		freeMoney = button.AddComponent<FreeMoneyButton>();
		freeMoney.button = freeMoneyButton;
		freeMoney.buttonImage = Child(button, "Icon").AddComponent<Image>();
		freeMoney.moneyText = moneyText;
		freeMoney.disableColor = Color.gray;
		// Opens the shop, makes this creator current, then lets the free money button decide
		// whether to show.
		shopButton = ButtonOn(Child(mainMenu, "Shop Button"), () => { shop.SetActive(true); creator.SetAsCurrentCreator(); freeMoney.RefreshVisibility(); });
	}

	/// <summary>A child object, made before its components so none wakes before the scene is wired.</summary>
	static GameObject Child(GameObject parent, string name, bool active = true, bool rect = false) {
		// With rect true, the RectTransform is given at construction in place of the Transform.
		var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.transform.SetParent(parent.transform);
		// active sets only this object's own flag; under the inactive root nothing is active in
		// the hierarchy until root is activated.
		go.SetActive(active);
		return go;
	}

	static Button ButtonOn(GameObject go, UnityEngine.Events.UnityAction onClick) {
		var button = go.AddComponent<Button>();
		// The listener is added at runtime, so a test's onClick.Invoke calls it directly.
		button.onClick.AddListener(onClick);
		return button;
	}
}
