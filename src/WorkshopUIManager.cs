/*
 * Runs the weapon workshop screen. SelectOption switches between the cannon, rocket, bomb and
 * extra-slot sections, loads each section's stored choice into its panels, and refreshes the lock
 * and equip markers. Buying spends gold and starts a buy timer. Upgrading spends cash and either
 * raises attack at once or records a pending attack, which the attribute refresh applies once the
 * upgrade timer allows it; the rush handlers trade gold for the remaining wait. Lasting state sits
 * in PlayerPreferenceManager and TimerPreference, while the Selected fields track only what is on
 * screen. HeliView rebuilds the weapon models after a rocket or bomb is equipped or a slot is
 * reassigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from UIManagerComponent so the screen system can call OnAppear and OnDisappear; both
/// overrides below call the base version first.
/// </summary>
public class WorkshopUIManager : UIManagerComponent {

	public GameObject Cannon0;
	public GameObject Cannon1;
	public GameObject RocketPods0;
	public GameObject RocketPods1;
	public GameObject Bombs0;
	public GameObject Bombs1;
	/// <summary>
	/// The bomb and extra-slot buttons each have an enabled and a disabled object, swapped as a
	/// pair depending on whether the stored helicopter allows that section.
	/// </summary>
	public GameObject BombButton;
	public GameObject BombButtonDisabled;
	public GameObject ExtraSlots0;
	public GameObject ExtraSlots1;
	public GameObject ExtraSlotsButton;
	public GameObject ExtraSlotsButtonDisabled;
	
	/// <summary>
	/// Info and selection panels of the four sections; calling a Show method with true hides the
	/// other three panels of the same kind.
	/// </summary>
	public GameObject WeaponPanel;
	public GameObject BombInfoPanel;
	public GameObject BombSelectionPanel;
	public GameObject RocketInfoPanel;
	public GameObject RocketSelectionPanel;
	public GameObject CannonInfoPanel;
	public GameObject CannonSelectionPanel;
	public GameObject ExtraSlotInfoPanel;
	public GameObject ExtraSlotSelectionPanel;

	/// <summary>
	/// Extra-slot mount points, one array per helicopter and weapon kind, indexed by slot. HeliView
	/// reads indices 0 to 3 for the APACHE arrays and 0 to 1 for KAWASAKI and HIND, so each array
	/// needs at least that many entries.
	/// </summary>
	public GameObject[] Apache_MissleExtraSlot;
	public GameObject[] Kawasaki_MissleExtraSlot;
	public GameObject[] Hind_MissleExtraSlot;
	public GameObject[] Apache_BombExtraSlot;
	public GameObject[] Kawasaki_BombExtraSlot;
	public GameObject[] Hind_BombExtraSlot;
	/// <summary>
	/// Fixed rocket mounts: when a rocket is equipped, HeliView places one copy of its model on
	/// every entry of the array for the current helicopter.
	/// </summary>
	public GameObject[] Apache_RegularSlot;
	public GameObject[] Kawasaki_RegularSlot;
	public GameObject[] Hind_RegularSlot;
	public GameObject[] LittleBird_RegularSlot;

	/// <summary>
	/// Model arrays indexed by the enum value of the equipped type, e.g. RocketType.ADVANCED (2)
	/// picks RocketPrefabs[2]. NONE is checked before indexing, so four entries cover every real
	/// type.
	/// </summary>
	public GameObject[] RocketPrefabs;
	public GameObject[] BombPrefabs;
	/// <summary>
	/// Every model HeliView creates is added here and destroyed on the next HeliView call, so any
	/// object put into this list from elsewhere would be destroyed on the next redraw too.
	/// </summary>
	public List<GameObject> DynamicWeapons;

	/// <summary>
	/// Parents for the created models by helicopter, as hard-coded in HeliView: index 0 LITTLEBIRD,
	/// 1 KAWASAKI, 2 HIND, 3 APACHE.
	/// </summary>
	public Transform[] HeliParent;
	/// <summary>
	/// Its PositionPlay component places it one way for the extra-slot section and another way for
	/// the other sections; ShowPlayButton toggles the whole object.
	/// </summary>
	public tk2dButton PlayButton;
	
	private UIManager _UIManager;

	// Cannon Property
	// 1
	public TextMesh CannonName1;
	/// <summary>
	/// The *1 texts fill the buy panel and the *2 texts the upgrade panel; SetcannonAttributes
	/// writes both, putting the gold Price in CannonPrice1 and the cash UpgradePrice in
	/// CannonPrice2.
	/// </summary>
	public TextMesh CannonAttack1;
	public TextMesh CannonPrice1;

	//2
	public TextMesh CannonName2;
	public TextMesh CannonAttack2;
	public TextMesh CannonPrice2;

	/// <summary>
	/// SetcannonAttributes shows either the normal upgrade button or its rush alternative,
	/// depending on the buy and upgrade timers.
	/// </summary>
	public GameObject CannonBuyButton;
	public GameObject CannonBuyRushButton;
	public GameObject CannonUpgradeButton;
	public GameObject CannonUpgradeRushButton;
	/// <summary>
	/// Only its X scale is animated, tweened to GetPercentageCannonAttack over 0.2 seconds.
	/// </summary>
	public GameObject CannonUpgradeLevelBar;
	public GameObject CannonBuyPanel;
	public GameObject CannonupgradePanel;
    /// <summary>
    /// Per-cannon arrays in CannonType order (YELLOW 0 to BLUE 3). moveEquipTo, SetEquip and the
    /// Set*CannonSelected methods index 0 to 3 directly, so each array needs four entries.
    /// </summary>
    public GameObject[] CannonObjects;
	public GameObject[] CannonLocks;
	public GameObject[] CannonEquipTexts;
	public GameObject[] CannonSelected;
	public GameObject[] CannonUnSelected;
	/// <summary>
	/// Message texts shown in place of the buttons; UpgradeProblem also carries a TimerTicker that
	/// is given the remaining seconds of the active timer.
	/// </summary>
	public TextMesh BuyProblem;
	public TextMesh UpgradeProblem;

	// Bombs Properties

	public TextMesh BombName1;
	/// <summary>
	/// The bomb attack texts show the fixed Attack from BombAttributeInfo rather than a stored
	/// per-player value.
	/// </summary>
	public TextMesh BombAttack1;
	public TextMesh BombPrice1;

	public TextMesh BombName2;
	public TextMesh BombAttack2;

	public GameObject BombBuyButton;
	public GameObject BombBuyRushButton;

	public GameObject BombBuyPanel;
	public GameObject BombupgradePanel;
    /// <summary>
    /// Per-bomb arrays in BombType order (SMALL 0 to GIANT 3); BombType.NONE (4) never matches an
    /// index in the four-step loops.
    /// </summary>
    public GameObject[] BombObjects;
	public GameObject[] BombLocks;
	public GameObject[] BombEquipTexts;
	public GameObject[] BombSelected;
	public GameObject[] BombUnSelected;

	/// <summary>
	/// Shows 'Not Enough Gold!', 'LOCKED!' or the buy countdown through its TimerTicker; which one
	/// is left visible depends on the call order in OpenSelectedBomb.
	/// </summary>
	public TextMesh BombBuyProblem;


	// Rocket Property
	// 1 
	public TextMesh RocketName1;
	/// <summary>
	/// The *1 texts belong to the buy panel and the *2 texts to the upgrade panel; RocketPrice2
	/// shows the cash upgrade price, not the gold buy price.
	/// </summary>
	public TextMesh RocketAttack1;
	public TextMesh RocketPrice1;

	// 2
	public TextMesh RocketName2;
	public TextMesh RocketAttack2;
	public TextMesh RocketPrice2;

	/// <summary>
	/// Both show the PodSize of the selected pack, e.g. 30 for INTERMEDIATE.
	/// </summary>
	public TextMesh RocketPod1;
	public TextMesh RocketPod2;


	public GameObject RocketBuyButton;
	public GameObject RocketUpgradeButton;
	public GameObject RocketUpgradeRushButton;
	
	public GameObject RocketUpgradeLevelBar;
	public GameObject RocketBuyPanel;
	public GameObject RocketupgradePanel;
    /// <summary>
    /// Per-rocket arrays in RocketType order (STARTER 0 to EXPERT 3), indexed the same way as the
    /// cannon arrays.
    /// </summary>
    public GameObject[] RocketObjects;
	public GameObject[] RocketLocks;
	public GameObject[] RocketEquipTexts;
	public GameObject[] RocketSelected;
	public GameObject[] RocketUnSelected;

	public TextMesh RocketBuyProblem;
	public TextMesh RocketUpgradeProblem;


	/// <summary>
	/// Rocket and bomb choice tabs for the selected extra slot; HighlightSelectedSlot moves them to
	/// the height of the chosen slot button.
	/// </summary>
	public GameObject RocketTab;
	public GameObject BombTab;
	public GameObject RocketTabSelected;
	public GameObject RocketTabunSelected;
	public GameObject BombTabSelected;
	public GameObject BombTabunSelected;

	/// <summary>
	/// Extra-slot buttons by SlotType index; ShowExtraSlotSelectionPanel turns on only the first
	/// EXTRA_SLOTS of them for the stored helicopter.
	/// </summary>
	public GameObject[] SlotObjects;

	// slots
	public GameObject[] SlotSelected;
	/// <summary>
	/// Highlighted and normal looks of the slot buttons, indexed by SlotType value.
	/// </summary>
	public GameObject[] SlotUnSelected;

	/// <summary>
	/// Equip markers on the two tabs, showing which weapon kind the selected slot currently holds.
	/// </summary>
	public GameObject BombEquipText;
	public GameObject RocketEquipText;

	/// <summary>
	/// Show the attack cap of the selected cannon or rocket, e.g. '45 ATTACK' for the yellow
	/// cannon.
	/// </summary>
	public TextMesh CannonAttackLimitStatement;
	public TextMesh RocketAttackLimitSttaement;
	/// <summary>
	/// Helicopter models indexed by the int value of StoreHeliType; OnAppear shows only the one
	/// matching the stored selection.
	/// </summary>
	public GameObject[] Helis;

	/// <summary>
	/// These record what the screen shows, not what is equipped. They start at each enum's first
	/// value (YELLOW, SMALL, STARTER), and SetBomb and SetRocket keep the old value when the stored
	/// selection is NONE.
	/// </summary>
	private CannonType SelectedCannon;
	private BombType SelectedBomb;
	private RocketType SelectedRocket;

	public int LevelBarScale = 33;

	/// <summary>
	/// Set by SelectSlot; while it is NONE, HighlightSelectedSlot returns at once.
	/// </summary>
	public SlotType SelectedSlot = SlotType.NONE;
	/// <summary>
	/// Stored by SelectOption before SetLocks and SetEquip run, because both of those switch on it.
	/// </summary>
	public WorkshopOption SelectedOption = WorkshopOption.NONE;
	
	/// <summary>
	/// The four workshop sections; NONE is the value until SelectOption first runs.
	/// </summary>
	public enum WorkshopOption {
		ROCKET,
		BOMB,
		CANNON,
		EXTRA_SLOT,
		NONE
	}

	/// <summary>
	/// Thresholds read by AllGunsFullyUpgraded; each equals that cannon's Attack in
	/// CannonAttributeInfo (30, 60, 100, 180), not its UpgradeLevel cap.
	/// </summary>
	public static int YELLOW_CANNON_ATTACK_LIMIT = 30;
	public static int ORANGE_CANNON_ATTACK_LIMIT = 60;
	public static int RED_CANNON_ATTACK_LIMIT = 100;
	public static int BLUE_CANNON_ATTACK_LIMIT = 180;

	/// <summary>
	/// Thresholds read by AllRocketsFullyUpgraded; each equals that pack's Attack in
	/// RocketAttributeInfo (75, 150, 300, 450), not its UpgradeLevel cap.
	/// </summary>
	public static int STARTER_ROCKET_ATTACK_LIMIT = 75;
	public static int INTERMEDIATE_ROCKET_ATTACK_LIMIT = 150;
	public static int ADVANCED_ROCKET_ATTACK_LIMIT = 300;
	public static int EXPERT_ROCKET_ATTACK_LIMIT = 450;
	

	/// <summary>
	/// Per-helicopter stats. This class reads EXTRA_SLOTS from them: 4 for APACHE, 2 for HIND and
	/// KAWASAKI, 0 for LITTLEBIRD. A helicopter type missing from the dictionary makes the indexer
	/// throw KeyNotFoundException.
	/// </summary>
	private IDictionary<StoreUIManager.StoreHeliType, HeliAttributes> HeliAttributeDictionary = 
		new Dictionary<StoreUIManager.StoreHeliType, HeliAttributes>() {
			{StoreUIManager.StoreHeliType.APACHE, new HeliAttributes() {HEALTH=7000, STRAFING=100, CANNON=1, ROCKET_PODS=2, EXTRA_SLOTS=4, PRICE=750, LEVEL=15}},
			{StoreUIManager.StoreHeliType.HIND, new HeliAttributes() {HEALTH=5000, STRAFING=100, CANNON=1, ROCKET_PODS=4, EXTRA_SLOTS=2, PRICE=500, LEVEL=10}},
			{StoreUIManager.StoreHeliType.KAWASAKI, new HeliAttributes() {HEALTH=2000, STRAFING=100, CANNON=1, ROCKET_PODS=2, EXTRA_SLOTS=2, PRICE=100, LEVEL=5}},
			{StoreUIManager.StoreHeliType.LITTLEBIRD, new HeliAttributes() {HEALTH=1000, STRAFING=100, CANNON=1, ROCKET_PODS=2, EXTRA_SLOTS=0, PRICE=0, LEVEL=0}}
		} ;

	/// <summary>
	/// Plain value holder filled by the object initializers in HeliAttributeDictionary.
	/// </summary>
	private class HeliAttributes {
		public int HEALTH { get; set; }
		public int STRAFING { get; set; }
		public int CANNON { get; set; }
		public int ROCKET_PODS { get; set; }
		public int EXTRA_SLOTS { get; set; }
		public int PRICE { get; set; }
		public int LEVEL { get; set;}
	}

	/// <summary>
	/// Per-cannon table: BuyCannon charges Price in gold, Upgradecannon charges UpgradePrice in
	/// cash, and UpgradeLevel is the attack cap. The current attack itself is read from
	/// PlayerPreferenceManager.
	/// </summary>
	private IDictionary<CannonType, CannonAttributes> CannonAttributeInfo = 
		new Dictionary<CannonType, CannonAttributes>() {
			{CannonType.YELLOW, new CannonAttributes() {Attack=30, Name="Yellow Cannon", Price = 10, UpgradeLevel=45, UpgradePrice = 30}},
			{CannonType.ORANGE, new CannonAttributes() {Attack=60, Name="Orange Cannon", Price = 50, UpgradeLevel=90, UpgradePrice = 60}},
			{CannonType.RED, new CannonAttributes() {Attack=100, Name="Red Cannon", Price = 100, UpgradeLevel=160, UpgradePrice = 120}},
			{CannonType.BLUE, new CannonAttributes() {Attack=180, Name="Blue Cannon", Price = 250, UpgradeLevel=300, UpgradePrice = 240}}
		} ;
	
	/// <summary>
	/// Values for one cannon as listed in CannonAttributeInfo.
	/// </summary>
	public class CannonAttributes {
		public int Attack { get; set; }
		
		public string Name { get; set; }

		public int Price { get; set; }

		public int UpgradeLevel { get; set; }

		public int UpgradePrice { get; set; }
	}

	/// <summary>
	/// Bombs are bought with gold and displayed with the fixed Attack listed here.
	/// </summary>
	private IDictionary<BombType, BombAttributes> BombAttributeInfo =
		new Dictionary<BombType, BombAttributes>() {
			{BombType.SMALL, new BombAttributes() {Attack=3000, Name="Small Bomb", Price = 60, UpgradeLevel=35}},
			{BombType.MEDIUM, new BombAttributes() {Attack=4000, Name="Medium Bomb", Price = 90, UpgradeLevel=35}},
			{BombType.LARGE, new BombAttributes() {Attack=5000, Name="Large Bomb", Price = 100, UpgradeLevel=75}},
			{BombType.GIANT, new BombAttributes() {Attack=6000, Name="Giant Bomb", Price = 120, UpgradeLevel=35}}
		};

	public class BombAttributes {
		public int Attack { get; set; }
		public string Name { get; set; }
		public int Price { get; set; }
		public int UpgradeLevel { get; set; }
	}


	/// <summary>
	/// Same layout as the cannon table plus PodSize; e.g. ADVANCED costs 130 gold, each upgrade
	/// costs 600 cash, and attack stops at 360.
	/// </summary>
	private IDictionary<RocketType, RocketAttributes> RocketAttributeInfo =
		new Dictionary<RocketType, RocketAttributes>() {
			{RocketType.STARTER, new RocketAttributes() {Attack=75, Name= "Starter Pack", Price=25, UpgradeLevel=90, PodSize=25, UpgradePrice = 150}},
			{RocketType.INTERMEDIATE, new RocketAttributes() {Attack=150, Name= "Intermediate Pack", Price=75, UpgradeLevel=180, PodSize=30, UpgradePrice=300}},
			{RocketType.ADVANCED, new RocketAttributes() {Attack=300, Name= "Advanced Pack", Price=130, UpgradeLevel=360, PodSize=35, UpgradePrice=600}},
			{RocketType.EXPERT, new RocketAttributes() {Attack=450, Name= "Expert Pack", Price=190, UpgradeLevel=570, PodSize=40, UpgradePrice=1200}}
		} ;

	public class RocketAttributes {
		public int Attack { get; set; }
		public string Name { get; set; }
		public int Price { get; set; }
		public int UpgradeLevel { get; set; }
		public int PodSize { get; set; }
		public int UpgradePrice { get; set; }
	}	

	/// <summary>
	/// Values double as array indexes and timer keys through (int) casts, so their order must match
	/// the inspector arrays and the stored data.
	/// </summary>
	public enum CannonType {
		YELLOW,
		ORANGE,
		RED,
		BLUE
	}

	/// <summary>
	/// NONE is last (4), so the four real bombs keep the indexes 0 to 3.
	/// </summary>
	public enum BombType {
		SMALL,
		MEDIUM,
		LARGE,
		GIANT,
		NONE
	}

	/// <summary>
	/// NONE is last (4), so the four real packs keep the indexes 0 to 3.
	/// </summary>
	public enum RocketType {
		STARTER,
		INTERMEDIATE,
		ADVANCED,
		EXPERT,
		NONE
	}



	/// <summary>
	/// SLOT1 to SLOT4 cast to 0 to 3 and index the slot arrays; NONE means no slot is picked.
	/// </summary>
	public enum SlotType {
		SLOT1,
		SLOT2,
		SLOT3,
		SLOT4,
		NONE
	}

	/// <summary>
	/// What an extra slot holds. NONE in SLOT1 means no bomb or rocket has ever been bought,
	/// because the first purchase fills all four slots at once.
	/// </summary>
	public enum ExtraSlot {
		ROCKET,
		BOMB,
		NONE
	}

	/// <summary>
	/// Caches the UIManager by scene search and draws the equipped weapons once when the component
	/// starts.
	/// </summary>
	void Start() {
		_UIManager = FindObjectOfType<UIManager>();

		HeliView();
	}
	/// <summary>
	/// Rebuilds the weapon models on the stored helicopter. Slots whose kind is not BOMB get a
	/// rocket. Example: an APACHE with STARTER rockets and slots BOMB, ROCKET, ROCKET, ROCKET gets
	/// a rocket on every regular mount, a bomb at extra index 0, and rockets at indexes 1 to 3.
	/// </summary>
	public void HeliView() {
		
		// The list is created on first use. Later calls destroy every model from the previous call
		// before clearing it, so models never pile up across redraws.
		if(DynamicWeapons == null) {
			DynamicWeapons = new List<GameObject>();
		}
		else {
			foreach(GameObject obj in DynamicWeapons) {
				Destroy(obj);
			}
			DynamicWeapons.Clear();
		}
		// The helicopter comes from storage here; the overload below takes it as a parameter
		// instead.
		StoreUIManager.StoreHeliType heli = PlayerPreferenceManager.GetSelectedHelicopter();
		
		GameObject bombPrefab = null;
		GameObject rocketPrefab = null;
		// Lookups skip NONE, whose value 4 would run past the four-entry arrays; a null prefab
		// then means nothing of that kind is equipped.
		if(PlayerPreferenceManager.GetSelectedBomb() != BombType.NONE) {
			 bombPrefab = BombPrefabs[(int)PlayerPreferenceManager.GetSelectedBomb()];
		}

		if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
			rocketPrefab = RocketPrefabs[(int)PlayerPreferenceManager.GetSelectedRocket()];
		}
		// The first bomb or rocket bought fills the extra slots before its buy timer ends; until it
		// is selected it has no prefab, and the slots are drawn empty.
		bool extraSlotsFilled = PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) != ExtraSlot.NONE && (PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.BOMB ? bombPrefab : rocketPrefab) != null;

		// The four cases differ only in their mount arrays, their HeliParent index and how many
		// extra slots they fill.
		switch(heli) {
		case StoreUIManager.StoreHeliType.APACHE:
			// With no rocket equipped the first iteration breaks, so no regular mount gets a
			// model; this break leaves only the for loop, not the switch.
			for(int i=0; i<Apache_RegularSlot.Length; i++) {
				if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
					GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_RegularSlot[i].transform.position, Apache_RegularSlot[i].transform.rotation);
					g.transform.parent = HeliParent[3];
					g.transform.localScale = Apache_RegularSlot[i].transform.localScale;
					// The static workshop view turns off a child named 'Fire Spray', so every
					// rocket prefab needs a child with that name or FindChild returns null.
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				} else {
					break;
				}
			}

			// When extraSlotsFilled is false, this break leaves the whole case, so no extra slot
			// is drawn. Otherwise SLOT2 onward follow without a check of their own.
			if(extraSlotsFilled) {
				if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.BOMB) {
					int i = 0;
					GameObject g = (GameObject)Instantiate(bombPrefab, Apache_BombExtraSlot[i].transform.position, Apache_BombExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[3];
					g.transform.localScale = Apache_BombExtraSlot[i].transform.localScale;
					DynamicWeapons.Add(g);
				} else {

					int i = 0;
					GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_MissleExtraSlot[i].transform.position, Apache_MissleExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[3];
					g.transform.localScale = Apache_MissleExtraSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				}
			} else {
				break;
			}
			// From SLOT2 on, only each slot's own stored kind decides whether the bomb or the
			// rocket prefab is used.
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT2) == ExtraSlot.BOMB) {
				int i = 1;
				GameObject g = (GameObject)Instantiate(bombPrefab, Apache_BombExtraSlot[i].transform.position, Apache_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i = 1;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_MissleExtraSlot[i].transform.position, Apache_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT3) == ExtraSlot.BOMB) {
				int i = 2;
				GameObject g = (GameObject)Instantiate(bombPrefab, Apache_BombExtraSlot[i].transform.position, Apache_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i = 2;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_MissleExtraSlot[i].transform.position, Apache_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT4) == ExtraSlot.BOMB) {
				int i = 3;
				GameObject g = (GameObject)Instantiate(bombPrefab, Apache_BombExtraSlot[i].transform.position, Apache_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i = 3;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_MissleExtraSlot[i].transform.position, Apache_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			break;
		// KAWASAKI and HIND fill two extra slots, matching their EXTRA_SLOTS of 2.
		case StoreUIManager.StoreHeliType.KAWASAKI:
			
			for(int i=0; i<Kawasaki_RegularSlot.Length; i++) {
				if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
					GameObject g = (GameObject)Instantiate(rocketPrefab, Kawasaki_RegularSlot[i].transform.position, Kawasaki_RegularSlot[i].transform.rotation);
					g.transform.parent = HeliParent[1];
					g.transform.localScale = Kawasaki_RegularSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				} else {
					break;
				}
			}

			if(extraSlotsFilled) {
				if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.BOMB) {
					int i = 0;
					GameObject g = (GameObject)Instantiate(bombPrefab, Kawasaki_BombExtraSlot[i].transform.position, Kawasaki_BombExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[1];
					g.transform.localScale = Kawasaki_BombExtraSlot[i].transform.localScale;
					DynamicWeapons.Add(g);
				} else {
					int i = 0;
					GameObject g = (GameObject)Instantiate(rocketPrefab, Kawasaki_MissleExtraSlot[i].transform.position, Kawasaki_MissleExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[1];
					g.transform.localScale = Kawasaki_MissleExtraSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				}
			} else {
				break;
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT2) == ExtraSlot.BOMB) {
				int i = 1;
				GameObject g = (GameObject)Instantiate(bombPrefab, Kawasaki_BombExtraSlot[i].transform.position, Kawasaki_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[1];
				g.transform.localScale = Kawasaki_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i = 1;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Kawasaki_MissleExtraSlot[i].transform.position, Kawasaki_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[1];
				g.transform.localScale = Kawasaki_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			break;
		case StoreUIManager.StoreHeliType.HIND:
			for(int i=0; i<Hind_RegularSlot.Length; i++) {
				if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
					GameObject g = (GameObject)Instantiate(rocketPrefab, Hind_RegularSlot[i].transform.position, Hind_RegularSlot[i].transform.rotation);
					g.transform.parent = HeliParent[2];
					g.transform.localScale = Hind_RegularSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				} else {
					break;
				}
			}

			if(extraSlotsFilled) {
				if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.BOMB) {
					int i = 0;
					GameObject g = (GameObject)Instantiate(bombPrefab, Hind_BombExtraSlot[i].transform.position, Hind_BombExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[2];
					g.transform.localScale = Hind_BombExtraSlot[i].transform.localScale;
					DynamicWeapons.Add(g);
				} else {
					int i = 0;
					GameObject g = (GameObject)Instantiate(rocketPrefab, Hind_MissleExtraSlot[i].transform.position, Hind_MissleExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[2];
					g.transform.localScale = Hind_MissleExtraSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				}
			} else {
				break;
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT2) == ExtraSlot.BOMB) {
				int i = 1;
				GameObject g = (GameObject)Instantiate(bombPrefab, Hind_BombExtraSlot[i].transform.position, Hind_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[2];
				g.transform.localScale = Hind_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i =  1;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Hind_MissleExtraSlot[i].transform.position, Hind_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[2];
				g.transform.localScale = Hind_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			break;
		case StoreUIManager.StoreHeliType.LITTLEBIRD:
			// LITTLEBIRD has EXTRA_SLOTS 0, so only its regular rocket mounts are filled.
			foreach(GameObject g in LittleBird_RegularSlot) {
				if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
					GameObject obj = (GameObject)Instantiate(rocketPrefab, g.transform.position, g.transform.rotation);
					obj.transform.localScale = g.transform.localScale;
					obj.transform.parent = HeliParent[0];
					obj.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(obj);
				} else {
					break;
				}
			}
			break;
				
		}
	}

	/// <summary>
	/// Sets the cannon lock icons from the helicopter alone: KAWASAKI and LITTLEBIRD lock RED and
	/// BLUE, HIND locks only BLUE, and any other type, such as APACHE, locks none. This matches the
	/// helicopter checks in SetRedCannonSelected and SetBlueCannonSelected.
	/// </summary>
	public void ResolveCannons() {
		StoreUIManager.StoreHeliType ht = PlayerPreferenceManager.GetSelectedHelicopter();
		if(ht == StoreUIManager.StoreHeliType.KAWASAKI || ht == StoreUIManager.StoreHeliType.LITTLEBIRD) {
			CannonLocks[0].SetActive(false);
			CannonLocks[1].SetActive(false);
			CannonLocks[2].SetActive(true);
			CannonLocks[3].SetActive(true);
		} else if (ht == StoreUIManager.StoreHeliType.HIND) {
			CannonLocks[0].SetActive(false);
			CannonLocks[1].SetActive(false);
			CannonLocks[2].SetActive(false);
			CannonLocks[3].SetActive(true);
		} else {
			CannonLocks[0].SetActive(false);
			CannonLocks[1].SetActive(false);
			CannonLocks[2].SetActive(false);
			CannonLocks[3].SetActive(false);

		}
	}

	/// <summary>
	/// Same rebuild as HeliView() but on the given helicopter's mounts and parent. The rocket, bomb
	/// and slot kinds still come from storage.
	/// </summary>
	public void HeliView(StoreUIManager.StoreHeliType type) {
		if(DynamicWeapons == null) {
			DynamicWeapons = new List<GameObject>();
		}
		else {
			foreach(GameObject obj in DynamicWeapons) {
				Destroy(obj);
			}
			DynamicWeapons.Clear();
		}
		StoreUIManager.StoreHeliType heli = type;
		
		GameObject bombPrefab = null;
		GameObject rocketPrefab = null;
		
		if(PlayerPreferenceManager.GetSelectedBomb() != BombType.NONE) {
			 bombPrefab = BombPrefabs[(int)PlayerPreferenceManager.GetSelectedBomb()];
		}

		if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
			rocketPrefab = RocketPrefabs[(int)PlayerPreferenceManager.GetSelectedRocket()];
		}
		// The first bomb or rocket bought fills the extra slots before its buy timer ends; until it
		// is selected it has no prefab, and the slots are drawn empty.
		bool extraSlotsFilled = PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) != ExtraSlot.NONE && (PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.BOMB ? bombPrefab : rocketPrefab) != null;

		switch(heli) {
		case StoreUIManager.StoreHeliType.APACHE:
			for(int i=0; i<Apache_RegularSlot.Length; i++) {
				if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
					GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_RegularSlot[i].transform.position, Apache_RegularSlot[i].transform.rotation);
					g.transform.parent = HeliParent[3];
					g.transform.localScale = Apache_RegularSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				} else {
					break;
				}
			}

			if(extraSlotsFilled) {
				if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.BOMB) {
					int i = 0;
					GameObject g = (GameObject)Instantiate(bombPrefab, Apache_BombExtraSlot[i].transform.position, Apache_BombExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[3];
					g.transform.localScale = Apache_BombExtraSlot[i].transform.localScale;
					DynamicWeapons.Add(g);
				} else {

					int i = 0;
					GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_MissleExtraSlot[i].transform.position, Apache_MissleExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[3];
					g.transform.localScale = Apache_MissleExtraSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				}
			} else {
				break;
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT2) == ExtraSlot.BOMB) {
				int i = 1;
				GameObject g = (GameObject)Instantiate(bombPrefab, Apache_BombExtraSlot[i].transform.position, Apache_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i = 1;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_MissleExtraSlot[i].transform.position, Apache_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT3) == ExtraSlot.BOMB) {
				int i = 2;
				GameObject g = (GameObject)Instantiate(bombPrefab, Apache_BombExtraSlot[i].transform.position, Apache_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i = 2;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_MissleExtraSlot[i].transform.position, Apache_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT4) == ExtraSlot.BOMB) {
				int i = 3;
				GameObject g = (GameObject)Instantiate(bombPrefab, Apache_BombExtraSlot[i].transform.position, Apache_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i = 3;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Apache_MissleExtraSlot[i].transform.position, Apache_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[3];
				g.transform.localScale = Apache_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			break;
		case StoreUIManager.StoreHeliType.KAWASAKI:
			for(int i=0; i<Kawasaki_RegularSlot.Length; i++) {
				if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
					GameObject g = (GameObject)Instantiate(rocketPrefab, Kawasaki_RegularSlot[i].transform.position, Kawasaki_RegularSlot[i].transform.rotation);
					g.transform.parent = HeliParent[1];
					g.transform.localScale = Kawasaki_RegularSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				} else {
					break;
				}
			}

			if(extraSlotsFilled) {
				if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.BOMB) {
					int i = 0;
					GameObject g = (GameObject)Instantiate(bombPrefab, Kawasaki_BombExtraSlot[i].transform.position, Kawasaki_BombExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[1];
					g.transform.localScale = Kawasaki_BombExtraSlot[i].transform.localScale;
					DynamicWeapons.Add(g);
				} else {
					int i = 0;
					GameObject g = (GameObject)Instantiate(rocketPrefab, Kawasaki_MissleExtraSlot[i].transform.position, Kawasaki_MissleExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[1];
					g.transform.localScale = Kawasaki_MissleExtraSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				}
			} else {
				break;
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT2) == ExtraSlot.BOMB) {
				int i = 1;
				GameObject g = (GameObject)Instantiate(bombPrefab, Kawasaki_BombExtraSlot[i].transform.position, Kawasaki_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[1];
				g.transform.localScale = Kawasaki_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i = 1;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Kawasaki_MissleExtraSlot[i].transform.position, Kawasaki_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[1];
				g.transform.localScale = Kawasaki_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			break;
		case StoreUIManager.StoreHeliType.HIND:
			for(int i=0; i<Hind_RegularSlot.Length; i++) {
				if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
					GameObject g = (GameObject)Instantiate(rocketPrefab, Hind_RegularSlot[i].transform.position, Hind_RegularSlot[i].transform.rotation);
					g.transform.parent = HeliParent[2];
					g.transform.localScale = Hind_RegularSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				} else {
					break;
				}
			}

			if(extraSlotsFilled) {
				if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.BOMB) {
					int i = 0;
					GameObject g = (GameObject)Instantiate(bombPrefab, Hind_BombExtraSlot[i].transform.position, Hind_BombExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[2];
					g.transform.localScale = Hind_BombExtraSlot[i].transform.localScale;
					DynamicWeapons.Add(g);
				} else {
					int i = 0;
					GameObject g = (GameObject)Instantiate(rocketPrefab, Hind_MissleExtraSlot[i].transform.position, Hind_MissleExtraSlot[i].transform.rotation);
					g.transform.parent = HeliParent[2];
					g.transform.localScale = Hind_MissleExtraSlot[i].transform.localScale;
					g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(g);
				}
			} else {
				break;
			}
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT2) == ExtraSlot.BOMB) {
				int i = 1;
				GameObject g = (GameObject)Instantiate(bombPrefab, Hind_BombExtraSlot[i].transform.position, Hind_BombExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[2];
				g.transform.localScale = Hind_BombExtraSlot[i].transform.localScale;
				DynamicWeapons.Add(g);
			} else {
				int i =  1;
				GameObject g = (GameObject)Instantiate(rocketPrefab, Hind_MissleExtraSlot[i].transform.position, Hind_MissleExtraSlot[i].transform.rotation);
				g.transform.parent = HeliParent[2];
				g.transform.localScale = Hind_MissleExtraSlot[i].transform.localScale;
				g.transform.FindChild("Fire Spray").gameObject.SetActive(false);
				DynamicWeapons.Add(g);
			}
			break;
		case StoreUIManager.StoreHeliType.LITTLEBIRD:
			foreach(GameObject g in LittleBird_RegularSlot) {
				if(PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE) {
					GameObject obj = (GameObject)Instantiate(rocketPrefab, g.transform.position, g.transform.rotation);
					obj.transform.localScale = g.transform.localScale;
					obj.transform.parent = HeliParent[0];
					obj.transform.FindChild("Fire Spray").gameObject.SetActive(false);
					DynamicWeapons.Add(obj);
				} else {
					break;
				}
			}
			break;
				
		}
	}

	/// <summary>
	/// Entry point for a slot button. The slot is stored first because HighlightSelectedSlot and
	/// ShowSlotSelectionTab both read SelectedSlot.
	/// </summary>
	public void SelectSlot(SlotType type)
	{
		SelectedSlot = type;
		HighlightSelectedSlot();
		ShowSlotSelectionTab(true);
	}

	/// <summary>
	/// Shows or hides the rocket and bomb tabs. When they are shown, the equip marker goes to the
	/// tab matching what the selected slot holds, and a NONE slot marks neither.
	/// </summary>
	public void ShowSlotSelectionTab(bool show)
	{
		RocketTab.SetActive(show);
		BombTab.SetActive(show);
		if(show)
		{
			ExtraSlot es = PlayerPreferenceManager.GetExtraSlot(SelectedSlot);
			if(es == ExtraSlot.ROCKET)
			{
				
				RocketEquipText.SetActive(true);
				BombEquipText.SetActive(false);
			}
			else if (es == ExtraSlot.BOMB)
			{
				RocketEquipText.SetActive(false);
				BombEquipText.SetActive(true);
			}
			else
			{
				RocketEquipText.SetActive(false);
				BombEquipText.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Assigns the chosen kind to the selected slot only when some weapon was bought before (SLOT1
	/// not NONE) and a weapon of that kind is equipped; otherwise the slot and the markers stay as
	/// they were. HeliView runs either way, so the model matches the stored slots.
	/// </summary>
	public void SelectRocketBomb(ExtraSlot slot)
	{
		if(slot == ExtraSlot.BOMB)
		{
			if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) != ExtraSlot.NONE 
				&& PlayerPreferenceManager.GetSelectedBomb() != BombType.NONE)
			{
				RocketEquipText.SetActive(false);
				PlayerPreferenceManager.SetExtraSlot(SelectedSlot, ExtraSlot.BOMB);
				BombEquipText.SetActive(true);
			}
		}
		else if(slot == ExtraSlot.ROCKET)
		{
			if( PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) != ExtraSlot.NONE 
				&& PlayerPreferenceManager.GetSelectedRocket() != RocketType.NONE)
			{
				BombEquipText.SetActive(false);
				RocketEquipText.SetActive(true);
				PlayerPreferenceManager.SetExtraSlot(SelectedSlot, ExtraSlot.ROCKET);
			}
		}
		
		HeliView();
	}

	/// <summary>
	/// Resets every slot button to normal, highlights the chosen one, and moves both tabs to its
	/// height, keeping their x and z. For example, SLOT3 uses index 2 in all three arrays.
	/// </summary>
	public void HighlightSelectedSlot()
	{
		if(SelectedSlot == SlotType.NONE)
			return;
		int i = (int)SelectedSlot;
		foreach(GameObject g in SlotUnSelected)
		{
			g.SetActive(true);
		}
		foreach(GameObject g in SlotSelected)
		{
			g.SetActive(false);
		}
		SlotSelected[i].SetActive(true);
		SlotUnSelected[i].SetActive(false);

		BombTab.transform.position = new Vector3(BombTab.transform.position.x, SlotObjects[i].transform.position.y, BombTab.transform.position.z);
		RocketTab.transform.position = new Vector3(RocketTab.transform.position.x, SlotObjects[i].transform.position.y, RocketTab.transform.position.z);
	}

	/// <summary>
	/// Marks the cannon as equipped in storage and on screen. Unlike the bomb and rocket overloads
	/// it does not call HeliView, which draws no cannon models.
	/// </summary>
	public void moveEquipTo (CannonType type) {
		for(int i=0; i < 4; i++) {
			if(i == (int)type) {
				CannonEquipTexts[i].SetActive(true);
				PlayerPreferenceManager.SetSelectedCannon(type);
			} else {
				CannonEquipTexts[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Buys SelectedCannon with gold. When gold is short, it logs the failure, asks InAppHandler
	/// for the difference and changes nothing else. For example, ORANGE costs 50, so with 20 gold a
	/// purchase of 30 gold is requested.
	/// </summary>
	public void BuyCannon() {
		if(PlayerPreferenceManager.GetGold() < CannonAttributeInfo[SelectedCannon].Price) {
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPStore");
			InAppHandler.PurchaseCurrency(CannonAttributeInfo[SelectedCannon].Price - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
			return;
		}
		// Gold is taken, the buy timer started and the cannon marked bought before
		// OpenSelectedCannon runs, so the refreshed panel already sees the new timer and
		// ownership.
		PlayerPreferenceManager.AddGold(-1 * CannonAttributeInfo[SelectedCannon].Price);
		TimerPreference.SetCannonBuyTimer((int)SelectedCannon);
		PlayerPreferenceManager.SetCannonBought(SelectedCannon);

		// Checked after every successful purchase; the achievement unlocks once all four cannons
		// are marked bought.
		if(PlayerPreferenceManager.IsCannonBought(CannonType.YELLOW) &&
			PlayerPreferenceManager.IsCannonBought(CannonType.ORANGE) &&
			PlayerPreferenceManager.IsCannonBought(CannonType.RED) &&
			PlayerPreferenceManager.IsCannonBought(CannonType.BLUE)) 
		{
			PlayServicesManager.UnlockAchievement(GooglePlayAchievementHandler.GUN_NUT_ACHIEVEMENT_ID); 
		}

		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
		OpenSelectedCannon();

	}

	/// <summary>
	/// Spends cash to raise SelectedCannon's attack. The BLING_BLING and AGENT_OF_WAR achievement
	/// calls come before the cash check, so they also run when the upgrade then fails.
	/// </summary>
	public void Upgradecannon() {
		PlayServicesManager.UnlockAchievement(GooglePlayAchievementHandler.BLING_BLING_ACHIEVEMENT_ID);
		if(PreferenceManager.AllBoughtAndUpgraded()) {
			PlayServicesManager.UnlockAchievement(GooglePlayAchievementHandler.AGENT_OF_WAR_ACHIEVEMENT_ID);
		}

		// When cash is short, the difference is requested in CASH. For example, the RED upgrade
		// costs 120, so holding 80 cash leads to a request for 40.
		CannonAttributes CA = CannonAttributeInfo[SelectedCannon];
		if(PlayerPreferenceManager.GetCash() < CA.UpgradePrice) {
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPStore");
			InAppHandler.PurchaseCurrency(CA.UpgradePrice - PlayerPreferenceManager.GetCash(), InAppHandler.Currency.CASH);
			return;
		}
		// The upgrade timer for the current level is set before cash is taken; the branch below
		// then asks whether that timer already allows use.
		TimerPreference.SetCannonUpgradeTimer((int)SelectedCannon, TimerPreference.GetCannonUpgradeLevel((int)SelectedCannon));
		PlayerPreferenceManager.AddCash(-1 * CA.UpgradePrice);
		
		// If the timer allows use now, the level goes up and attack is raised below. Otherwise the
		// next attack is worked out with IncreaseCannonAttack, saved as pending and undone with
		// DecreaseCannonAttack. The shown attack stays unchanged until SetcannonAttributes finds
		// the timer done.
		if(TimerPreference.CanUseCannonUpgrade((int)SelectedCannon, TimerPreference.GetCannonUpgradeLevel((int)SelectedCannon))) {
			TimerPreference.IncrementCannonUpgradeLevel((int)SelectedCannon);
		} else {
			if(PlayerPreferenceManager.GetCannonAttack(SelectedCannon) < CannonAttributeInfo[SelectedCannon].UpgradeLevel) {
				PlayerPreferenceManager.IncreaseCannonAttack(SelectedCannon);
				TimerPreference.SetCannonPendingAttack((int)SelectedCannon, PlayerPreferenceManager.GetCannonAttack(SelectedCannon));
				PlayerPreferenceManager.DecreaseCannonAttack(SelectedCannon);
			}
			SetcannonAttributes();
			return;
		}
		
		// At or above UpgradeLevel the attack does not rise further; SetcannonAttributes hides the
		// upgrade button once attack equals that cap.
		if(PlayerPreferenceManager.GetCannonAttack(SelectedCannon) >= CannonAttributeInfo[SelectedCannon].UpgradeLevel) {
			return;
		}
		PlayerPreferenceManager.IncreaseCannonAttack(SelectedCannon);
		
		SetcannonAttributes();
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
	}

	/// <summary>
	/// Called with a cannon chosen on screen or with the stored one from SelectOption; the refresh
	/// follows at once.
	/// </summary>
	public void SetCannon(CannonType type) {
		SelectedCannon = type;
		OpenSelectedCannon();
		
	}

	/// <summary>
	/// Refreshes the panel first, which may apply a finished pending upgrade. It then copies the
	/// buy and upgrade times into TimerPreference.CannonBuy and CannonUpgrade before the per-colour
	/// method sets the buttons and may equip.
	/// </summary>
	public void OpenSelectedCannon() {
		SetcannonAttributes();
		TimerPreference.CannonBuy = TimerPreference.GetCannonBuyTimer((int)SelectedCannon);
		TimerPreference.CannonUpgrade = TimerPreference.GetCannonUpgradeTimer((int)SelectedCannon, TimerPreference.GetCannonUpgradeLevel((int)SelectedCannon));
		switch(SelectedCannon) {
			case CannonType.YELLOW:
				SetYellowCannonSelected(true);
				break;
			case CannonType.ORANGE:
				SetOrangeCannonSelected(true);
				break;
			case CannonType.RED:
				SetRedCannonSelected(true);
				break;
			case CannonType.BLUE:
				SetBlueCannonSelected(true);
				break;
			default:
				break;
		}
	}
	
		
	/// <summary>
	/// Writes both cannon panels for SelectedCannon and chooses which upgrade control to show.
	/// </summary>
	public void SetcannonAttributes() {
		
		// A pending attack above zero whose upgrade timer has run out is applied here: attack
		// rises one step, pending is reset to 0 and the upgrade level advances. Only whether the
		// stored pending value is above zero matters in this check.
		if(TimerPreference.GetCannonPendingAttack((int)SelectedCannon) > 0 &&
			TimerPreference.CanUseCannonUpgrade((int)SelectedCannon, TimerPreference.GetCannonUpgradeLevel((int)SelectedCannon))) {
			PlayerPreferenceManager.IncreaseCannonAttack(SelectedCannon);
			TimerPreference.SetCannonPendingAttack((int)SelectedCannon, 0.0f);
			TimerPreference.IncrementCannonUpgradeLevel((int)SelectedCannon);
		}
		
		CannonAttributes CA = CannonAttributeInfo[SelectedCannon];

		CannonName1.text = CA.Name;
		CannonAttack1.text = PlayerPreferenceManager.GetCannonAttack(SelectedCannon).ToString();
		CannonPrice1.text = CA.Price.ToString();

		CannonName2.text = CA.Name;
		CannonAttack2.text = PlayerPreferenceManager.GetCannonAttack(SelectedCannon).ToString();
		CannonPrice2.text = CA.UpgradePrice.ToString(); 


		// The bar tweens to the percentage reported by PlayerPreferenceManager for the cannon's
		// current attack.
		LeanTween.scaleX(CannonUpgradeLevelBar, PlayerPreferenceManager.GetPercentageCannonAttack(SelectedCannon), 0.2f);
		
		
		// For example, BLUE gives '300 ATTACK'.
		CannonAttackLimitStatement.text = string.Format("{0} ATTACK", CA.UpgradeLevel);
		// The buy controls are reset here; the per-colour methods that OpenSelectedCannon calls
		// afterwards may hide the button again because of locks or helicopter limits.
		BuyProblem.gameObject.SetActive(false);
		CannonBuyButton.SetActive(true);

		// The checks run in this order: cap reached, buy timer running, upgrade timer running. The
		// cap test is exact equality with UpgradeLevel, and it unlocks the TO_THE_TOP achievement
		// on every refresh at the cap.
		if(PlayerPreferenceManager.GetCannonAttack(SelectedCannon) == CannonAttributeInfo[SelectedCannon].UpgradeLevel) {
			PlayServicesManager.UnlockAchievement(GooglePlayAchievementHandler.TO_THE_TOP_ACHIEVEMENT_ID);
			UpgradeProblem.GetComponent<TimerTicker>().SetTicker(0);
			UpgradeProblem.text = "No Further Upgrades!";
			UpgradeProblem.gameObject.SetActive(true);
			CannonUpgradeButton.SetActive(false);
			CannonUpgradeRushButton.SetActive(false);
			
		}
		else if(!TimerPreference.CanUseCannon((int)SelectedCannon)) {
			// The ticker gets the remaining seconds; a buy timer ending 90 s after UtcNow gives
			// 90. The rush button replaces the upgrade button in the meantime.
			UpgradeProblem.GetComponent<TimerTicker>().SetTicker((float)(TimerPreference.GetCannonBuyTimer((int)SelectedCannon) - DateTime.UtcNow).TotalSeconds);
			UpgradeProblem.gameObject.SetActive(true);
			CannonUpgradeButton.SetActive(false);
			CannonUpgradeRushButton.SetActive(true);
			
		}
		else {
			UpgradeProblem.gameObject.SetActive(false);
			CannonUpgradeRushButton.SetActive(false);
			// The buy wait is over, so the upgrade timer for the current level decides between the
			// rush button and the normal upgrade button.
			if(!TimerPreference.CanUseCannonUpgrade((int)SelectedCannon, TimerPreference.GetCannonUpgradeLevel((int)SelectedCannon))) {
				UpgradeProblem.GetComponent<TimerTicker>().SetTicker((float)(TimerPreference.GetCannonUpgradeTimer((int)SelectedCannon, TimerPreference.GetCannonUpgradeLevel((int)SelectedCannon)) - DateTime.UtcNow).TotalSeconds);
				UpgradeProblem.gameObject.SetActive(true);
				CannonUpgradeButton.SetActive(false);
				CannonUpgradeRushButton.SetActive(true);
			}
			else {

				CannonUpgradeRushButton.SetActive(false);
				CannonUpgradeButton.SetActive(true);
			}

		}
	}

	/// <summary>
	/// Highlights YELLOW (index 0). It shows the buy or upgrade panel depending on ownership, and
	/// the buy button or 'LOCKED!' depending on the lock. A cannon that is bought, unlocked and
	/// past its buy timer is equipped just by selecting it.
	/// </summary>
	void SetYellowCannonSelected(bool set) {
		foreach(GameObject g in CannonUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in CannonSelected) {
			g.SetActive(false);
		}
		CannonSelected[0].SetActive(true);
		CannonUnSelected[0].SetActive(false);

		if(PlayerPreferenceManager.IsCannonLocked(CannonType.YELLOW)) {
			CannonBuyButton.SetActive(false);
			BuyProblem.text = "LOCKED!";
			BuyProblem.gameObject.SetActive(true);
		}
		else {
			CannonBuyButton.SetActive(true);
			BuyProblem.gameObject.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsCannonBought(CannonType.YELLOW)) {
			CannonBuyPanel.SetActive(false);
			CannonupgradePanel.SetActive(true);
		}
		else {
			CannonBuyPanel.SetActive(true);
			CannonupgradePanel.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsCannonBought(CannonType.YELLOW) && 
			!PlayerPreferenceManager.IsCannonLocked(CannonType.YELLOW) && 
			TimerPreference.CanUseCannon((int)SelectedCannon)) {
			moveEquipTo(CannonType.YELLOW);
		}
		
	}

	/// <summary>
	/// Works like the yellow variant but is gated by helicopter. Outside HIND and APACHE it forces
	/// the buy panel with 'Requires APACHE/HIND' and returns before equipping, even when RED is
	/// already bought. The lock flag is consulted only for equipping, not for the buy button.
	/// </summary>
	void SetRedCannonSelected(bool set) {
		StoreUIManager.StoreHeliType type = PlayerPreferenceManager.GetSelectedHelicopter();
		foreach(GameObject g in CannonUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in CannonSelected) {
			g.SetActive(false);
		}
		CannonSelected[2].SetActive(true);
		CannonUnSelected[2].SetActive(false);

		if(type != StoreUIManager.StoreHeliType.HIND && type != StoreUIManager.StoreHeliType.APACHE) {
			CannonBuyPanel.SetActive(true);
			CannonupgradePanel.SetActive(false);
			CannonBuyButton.SetActive(false);
			BuyProblem.text = "Requires APACHE/HIND";
			BuyProblem.gameObject.SetActive(true);
			return;
		}
		else {
			CannonBuyButton.SetActive(true);
			BuyProblem.gameObject.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsCannonBought(CannonType.RED)) {
			CannonBuyPanel.SetActive(false);
			CannonupgradePanel.SetActive(true);
		}
		else {
			CannonBuyPanel.SetActive(true);
			CannonupgradePanel.SetActive(false);
		}
		if(PlayerPreferenceManager.IsCannonBought(CannonType.RED) && 
			!PlayerPreferenceManager.IsCannonLocked(CannonType.RED) && 
			TimerPreference.CanUseCannon((int)SelectedCannon)) {
			moveEquipTo(CannonType.RED);
		}
	}

	/// <summary>
	/// Same gate as the red cannon, but only APACHE passes, otherwise 'Requires APACHE' is shown.
	/// </summary>
	void SetBlueCannonSelected(bool set) {
		StoreUIManager.StoreHeliType type = PlayerPreferenceManager.GetSelectedHelicopter();
		foreach(GameObject g in CannonUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in CannonSelected) {
			g.SetActive(false);
		}
		CannonSelected[3].SetActive(true);
		CannonUnSelected[3].SetActive(false);
		if(type != StoreUIManager.StoreHeliType.APACHE) {
			CannonBuyPanel.SetActive(true);
			CannonupgradePanel.SetActive(false);
			CannonBuyButton.SetActive(false);
			BuyProblem.text = "Requires APACHE";
			BuyProblem.gameObject.SetActive(true);
			return;
		}
		else {
			CannonBuyButton.SetActive(true);
			BuyProblem.gameObject.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsCannonBought(CannonType.BLUE)) {
			CannonBuyPanel.SetActive(false);
			CannonupgradePanel.SetActive(true);
		}
		else {
			CannonBuyPanel.SetActive(true);
			CannonupgradePanel.SetActive(false);
		}

		if(PlayerPreferenceManager.IsCannonBought(CannonType.BLUE) && 
			!PlayerPreferenceManager.IsCannonLocked(CannonType.BLUE) && 
			TimerPreference.CanUseCannon((int)SelectedCannon)) {
			moveEquipTo(CannonType.BLUE);
		}
	}

	/// <summary>
	/// Same checks as yellow, with the panel choice made before the lock check. The two touch
	/// different objects, so their order does not change the result.
	/// </summary>
	void SetOrangeCannonSelected(bool set) {
		foreach(GameObject g in CannonUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in CannonSelected) {
			g.SetActive(false);
		}
		CannonSelected[1].SetActive(true);
		CannonUnSelected[1].SetActive(false);

		if(PlayerPreferenceManager.IsCannonBought(CannonType.ORANGE)) {
			CannonBuyPanel.SetActive(false);
			CannonupgradePanel.SetActive(true);
		}
		else {
			CannonBuyPanel.SetActive(true);
			CannonupgradePanel.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsCannonLocked(CannonType.ORANGE)) {
			CannonBuyButton.SetActive(false);
			BuyProblem.text = "LOCKED!";
			BuyProblem.gameObject.SetActive(true);
		}
		else {
			CannonBuyButton.SetActive(true);
			BuyProblem.gameObject.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsCannonBought(CannonType.ORANGE) && !PlayerPreferenceManager.IsCannonLocked(CannonType.ORANGE) && TimerPreference.CanUseCannon((int)SelectedCannon)) {
			moveEquipTo(CannonType.ORANGE);
		}
	}

	/// <summary>
	/// Stores the bomb as equipped, moves the marker and redraws the helicopter, so extra slots
	/// holding bombs show the new model.
	/// </summary>
	public void moveEquipTo (BombType type) {
		for(int i=0; i < 4; i++) {
			if(i == (int)type) {
				BombEquipTexts[i].SetActive(true);
				PlayerPreferenceManager.SetSelectedBomb(type);
			} else {
				BombEquipTexts[i].SetActive(false);
			}
		}
		HeliView();
	}
	/// <summary>
	/// Buys SelectedBomb with gold. The first bomb or rocket ever bought sets all four extra slots
	/// to its kind, even on helicopters with fewer slots. That is what later lets SelectRocketBomb
	/// and HeliView treat a non-NONE SLOT1 as a sign that a weapon was bought.
	/// </summary>
	public void BuyBomb() {
		// This achievement check runs before the gold check, so it also runs on failed purchases.
		if(PreferenceManager.AllBoughtAndUpgraded()) {
			PlayServicesManager.UnlockAchievement(GooglePlayAchievementHandler.AGENT_OF_WAR_ACHIEVEMENT_ID);
		}
		if(PlayerPreferenceManager.GetGold() < BombAttributeInfo[SelectedBomb].Price) {
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPStore");
			InAppHandler.PurchaseCurrency(BombAttributeInfo[SelectedBomb].Price - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
			return;
		}

		// Only when SLOT1 is NONE are the slots filled; later purchases leave the slot kinds
		// chosen through SelectRocketBomb untouched.
		if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.NONE) {
			PlayerPreferenceManager.SetExtraSlot(SlotType.SLOT1, ExtraSlot.BOMB);
			PlayerPreferenceManager.SetExtraSlot(SlotType.SLOT2, ExtraSlot.BOMB);
			PlayerPreferenceManager.SetExtraSlot(SlotType.SLOT3, ExtraSlot.BOMB);
			PlayerPreferenceManager.SetExtraSlot(SlotType.SLOT4, ExtraSlot.BOMB);
		}

		PlayerPreferenceManager.AddGold(-1 * BombAttributeInfo[SelectedBomb].Price);
		
		TimerPreference.SetBombBuyTimer((int)SelectedBomb);
		
		PlayerPreferenceManager.SetBombBought(SelectedBomb);

		if(PlayerPreferenceManager.IsBombBought(BombType.SMALL) &&
			PlayerPreferenceManager.IsBombBought(BombType.MEDIUM) &&
			PlayerPreferenceManager.IsBombBought(BombType.LARGE) &&
			PlayerPreferenceManager.IsBombBought(BombType.GIANT)) 
		{
			PlayServicesManager.UnlockAchievement(GooglePlayAchievementHandler.A_BUNCH_OF_BOMBS_ACHIEVEMENT_ID); 
		}
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
		OpenSelectedBomb();
	}

	/// <summary>
	/// Raises the stored bomb attack with no cost, timer or refresh; the bomb panels display the
	/// table Attack, not this stored value.
	/// </summary>
	public void UpgradeBomb() {
		PlayerPreferenceManager.IncreaseBombAttack(SelectedBomb);
	}
	/// <summary>
	/// NONE is ignored, so with no bomb equipped the panel keeps whatever SelectedBomb held (SMALL
	/// at first). The buy timer is copied into TimerPreference.BombBuy before the panel opens.
	/// </summary>
	public void SetBomb(BombType type) {
		if(type != BombType.NONE) {
			TimerPreference.BombBuy = TimerPreference.GetBombBuyTimer((int)type);
			SelectedBomb = type;
			OpenSelectedBomb();
		}
	}

	/// <summary>
	/// Attribute texts first, then the per-size method, which can override the buy controls they
	/// set.
	/// </summary>
	public void OpenSelectedBomb() {
		SetBombAttributes();
		switch(SelectedBomb) {
			case BombType.SMALL:
				SetSmallBombSelected(true);
				break;
			case BombType.MEDIUM:
				SetMediumBombSelected(true);
				break;
			case BombType.LARGE:
				SetLargeBombSelected(true);
				break;
			case BombType.GIANT:
				SetGiantBombSelected(true);
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Fills the bomb texts and picks the buy state. A bomb that is not owned and costs more than
	/// the gold held shows 'Not Enough Gold!' with no buttons, e.g. LARGE at 100 gold with 70 held.
	/// Otherwise a running buy timer shows the countdown and rush button, and failing that the buy
	/// button.
	/// </summary>
	public void SetBombAttributes() {
		BombAttributes BA = BombAttributeInfo[SelectedBomb];

		BombName1.text = BA.Name;
		BombAttack1.text = BA.Attack.ToString();
		BombPrice1.text = BA.Price.ToString();

		BombName2.text = BA.Name;
		BombAttack2.text = BA.Attack.ToString();

		if(!PlayerPreferenceManager.IsBombBought(SelectedBomb) && BA.Price > PlayerPreferenceManager.GetGold()) {
			BombBuyProblem.text = "Not Enough Gold!";
			BombBuyProblem.gameObject.SetActive(true);
			BombBuyButton.SetActive(false);
			BombBuyRushButton.SetActive(false);
		}
		else if(!TimerPreference.CanUseBomb((int)SelectedBomb)) {
			BombBuyProblem.GetComponent<TimerTicker>().SetTicker((float)(TimerPreference.GetBombBuyTimer((int)SelectedBomb) - DateTime.UtcNow).TotalSeconds);
			BombBuyProblem.gameObject.SetActive(true);
			BombBuyButton.SetActive(false);
			BombBuyRushButton.SetActive(true);
		}
		else {
			BombBuyProblem.gameObject.SetActive(false);
			BombBuyRushButton.SetActive(false);
			BombBuyButton.SetActive(true);
		}
	}

	/// <summary>
	/// Highlights SMALL and sets the panel and lock state; the bomb is equipped when it is bought,
	/// unlocked and past its buy timer.
	/// </summary>
	void SetSmallBombSelected(bool set) {
		foreach(GameObject g in BombUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in BombSelected) {
			g.SetActive(false);
		}
		BombSelected[0].SetActive(true);
		BombUnSelected[0].SetActive(false);
		if(PlayerPreferenceManager.IsBombBought(BombType.SMALL)) {
			BombBuyPanel.SetActive(false);
			BombupgradePanel.SetActive(true);
		}
		else {
			BombBuyPanel.SetActive(true);
			BombupgradePanel.SetActive(false);
		}
		if(PlayerPreferenceManager.IsBombLocked(BombType.SMALL)) {
			BombBuyButton.SetActive(false);
			BombBuyProblem.text = "LOCKED!";
			BombBuyProblem.gameObject.SetActive(true);
		}
		else {
			BombBuyButton.SetActive(true);
			BombBuyProblem.gameObject.SetActive(false);
		}
		
		// This last check decides whether BombBuyProblem is visible, whatever the lock check above
		// set, and leaves the text last written to it.
		if(!TimerPreference.CanUseBomb((int)SelectedBomb)) {
			BombBuyProblem.gameObject.SetActive(true);
		}
		else {
			BombBuyProblem.gameObject.SetActive(false);
		}
		if(PlayerPreferenceManager.IsBombBought(BombType.SMALL) && 
			!PlayerPreferenceManager.IsBombLocked(BombType.SMALL) && 
			TimerPreference.CanUseBomb((int)SelectedBomb)) {
			moveEquipTo(BombType.SMALL);
		}
	}

	void SetMediumBombSelected(bool set) {
		foreach(GameObject g in BombUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in BombSelected) {
			g.SetActive(false);
		}
		BombSelected[1].SetActive(true);
		BombUnSelected[1].SetActive(false);
		if(PlayerPreferenceManager.IsBombBought(BombType.MEDIUM)) {
			BombBuyPanel.SetActive(false);
			BombupgradePanel.SetActive(true);
		}
		else {
			BombBuyPanel.SetActive(true);
			BombupgradePanel.SetActive(false);
		}
		if(PlayerPreferenceManager.IsBombLocked(BombType.MEDIUM)) {
			BombBuyButton.SetActive(false);
			BombBuyProblem.text = "LOCKED!";
			BombBuyProblem.gameObject.SetActive(true);
		}
		else {
			BombBuyButton.SetActive(true);
			BombBuyProblem.gameObject.SetActive(false);
		}
		
		if(!TimerPreference.CanUseBomb((int)SelectedBomb)) {
			BombBuyProblem.gameObject.SetActive(true);
		} else {
			BombBuyProblem.gameObject.SetActive(false);
		}
		if(PlayerPreferenceManager.IsBombBought(BombType.MEDIUM) && 
			!PlayerPreferenceManager.IsBombLocked(BombType.MEDIUM) && 
			TimerPreference.CanUseBomb((int)SelectedBomb)) {
			moveEquipTo(BombType.MEDIUM);
		}
	}

	void SetLargeBombSelected(bool set) {
		foreach(GameObject g in BombUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in BombSelected) {
			g.SetActive(false);
		}
		BombSelected[2].SetActive(true);
		BombUnSelected[2].SetActive(false);
		if(PlayerPreferenceManager.IsBombBought(BombType.LARGE)) {
			BombBuyPanel.SetActive(false);
			BombupgradePanel.SetActive(true);
		}
		else {
			BombBuyPanel.SetActive(true);
			BombupgradePanel.SetActive(false);
		}
		if(PlayerPreferenceManager.IsBombLocked(BombType.LARGE)) {
			BombBuyButton.SetActive(false);
			BombBuyProblem.text = "LOCKED!";
			BombBuyProblem.gameObject.SetActive(true);
		}
		else {
			BombBuyButton.SetActive(true);
			BombBuyProblem.gameObject.SetActive(false);
		}

		if(!TimerPreference.CanUseBomb((int)SelectedBomb)) {
			BombBuyProblem.gameObject.SetActive(true);
		}
		else {
			BombBuyProblem.gameObject.SetActive(false);
		}
		if(PlayerPreferenceManager.IsBombBought(BombType.LARGE) && 
			!PlayerPreferenceManager.IsBombLocked(BombType.LARGE) && 
			TimerPreference.CanUseBomb((int)SelectedBomb)) {
			moveEquipTo(BombType.LARGE);
		}
	}

	void SetGiantBombSelected(bool set) {
		foreach(GameObject g in BombUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in BombSelected) {
			g.SetActive(false);
		}
		BombSelected[3].SetActive(true);
		BombUnSelected[3].SetActive(false);
		if(PlayerPreferenceManager.IsBombBought(BombType.GIANT)) {
			BombBuyPanel.SetActive(false);
			BombupgradePanel.SetActive(true);
		}
		else {
			BombBuyPanel.SetActive(true);
			BombupgradePanel.SetActive(false);
		}
		if(PlayerPreferenceManager.IsBombLocked(BombType.GIANT)) {
			BombBuyButton.SetActive(false);
			BombBuyProblem.text = "LOCKED!";
			BombBuyProblem.gameObject.SetActive(true);
		}
		else {
			BombBuyButton.SetActive(true);
			BombBuyProblem.gameObject.SetActive(false);
		}

		if(!TimerPreference.CanUseBomb((int)SelectedBomb)) {
			BombBuyProblem.gameObject.SetActive(true);
		}
		else {
			BombBuyProblem.gameObject.SetActive(false);
		}
		if(PlayerPreferenceManager.IsBombBought(BombType.GIANT) && 
			!PlayerPreferenceManager.IsBombLocked(BombType.GIANT) && 
			TimerPreference.CanUseBomb((int)SelectedBomb)) {
			moveEquipTo(BombType.GIANT);
		}
	}

	/// <summary>
	/// Like the bomb overload, also redraws so the regular mounts and rocket extra slots show the
	/// new pack.
	/// </summary>
	public void moveEquipTo (RocketType type) {
		for(int i=0; i < 4; i++) {
			if(i == (int)type) {
				RocketEquipTexts[i].SetActive(true);
				PlayerPreferenceManager.SetSelectedRocket(type);
			} else {
				RocketEquipTexts[i].SetActive(false);
			}
		}
		HeliView();
	}

	/// <summary>
	/// Buys SelectedRocket. The gold check applies even before the workshop tutorial is done,
	/// though that branch then charges nothing; in both branches the buy timer starts.
	/// </summary>
	public void BuyRocket() {
		if(PlayerPreferenceManager.GetGold() < RocketAttributeInfo[SelectedRocket].Price) {
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPStore");
			InAppHandler.PurchaseCurrency(RocketAttributeInfo[SelectedRocket].Price - PlayerPreferenceManager.GetGold(), InAppHandler.Currency.GOLD);
			return;
		}
		if(PlayerPreferenceManager.GetExtraSlot(SlotType.SLOT1) == ExtraSlot.NONE) {
			PlayerPreferenceManager.SetExtraSlot(SlotType.SLOT1, ExtraSlot.ROCKET);
			PlayerPreferenceManager.SetExtraSlot(SlotType.SLOT2, ExtraSlot.ROCKET);
			PlayerPreferenceManager.SetExtraSlot(SlotType.SLOT3, ExtraSlot.ROCKET);
			PlayerPreferenceManager.SetExtraSlot(SlotType.SLOT4, ExtraSlot.ROCKET);
		}
		
		if(PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial()) {
			PlayerPreferenceManager.AddGold(-1 * RocketAttributeInfo[SelectedRocket].Price);
			TimerPreference.SetMissleBuyTimer((int)SelectedRocket);
		}
		else {
			
			// AddGold(0) leaves gold unchanged; the extra SetRocketAttributes call refreshes the
			// panel with the new timer.
			PlayerPreferenceManager.AddGold(0);
			TimerPreference.SetMissleBuyTimer((int)SelectedRocket);
			SetRocketAttributes();
		}
		
		PlayerPreferenceManager.SetRocketBought(SelectedRocket);
		if(PlayerPreferenceManager.IsRocketBought(RocketType.STARTER) && 
				       PlayerPreferenceManager.IsRocketBought(RocketType.INTERMEDIATE) &&
						PlayerPreferenceManager.IsRocketBought(RocketType.ADVANCED) &&
						PlayerPreferenceManager.IsRocketBought(RocketType.EXPERT)) 
				{
					PlayServicesManager.UnlockAchievement(GooglePlayAchievementHandler.MISSLE_MADNESS_ACHIEVEMENT_ID);
				}
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
		OpenSelectedRocket();
		// Tutorial only: MenusTutorialManager.EnforceUpgradeStarterPack is called and the step
		// logged; FindObjectOfType needs that manager in the scene.
		if(!PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial()) {
			FindObjectOfType<MenusTutorialManager>().EnforceUpgradeStarterPack();
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "TapBuyButton", "Splash");
		}
	}

	/// <summary>
	/// Same cash and timer flow as Upgradecannon, using the rocket tables and pending-attack keys.
	/// For example, STARTER upgrades cost 150 cash and stop at 90 attack.
	/// </summary>
	public void UpgradeRocket() {
		if(PreferenceManager.AllBoughtAndUpgraded()) {
			PlayServicesManager.UnlockAchievement(GooglePlayAchievementHandler.AGENT_OF_WAR_ACHIEVEMENT_ID);
		}

		RocketAttributes RA = RocketAttributeInfo[SelectedRocket];
		if(PlayerPreferenceManager.GetCash() < RA.UpgradePrice) {
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Fail");
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "IAPStore");
			InAppHandler.PurchaseCurrency(RA.UpgradePrice - PlayerPreferenceManager.GetCash(), InAppHandler.Currency.CASH);
			return;
		}
		TimerPreference.SetMissleUpgradeTimer((int)SelectedRocket, TimerPreference.GetMissleUpgradeLevel((int)SelectedRocket));
		PlayerPreferenceManager.AddCash(-1 * RA.UpgradePrice);
		// Same split into an immediate or a pending upgrade as for cannons; the pending path
		// returns before the tutorial step at the end.
		if(TimerPreference.CanUseMissleUpgrade((int)SelectedRocket, TimerPreference.GetMissleUpgradeLevel((int)SelectedRocket))) {
			TimerPreference.IncrementMissleUpgradeLevel((int)SelectedRocket);
		}
		else {
			if(PlayerPreferenceManager.GetRocketAttack(SelectedRocket) < RocketAttributeInfo[SelectedRocket].UpgradeLevel) {
				PlayerPreferenceManager.IncreaseRocketAttack(SelectedRocket);
				TimerPreference.SetMisslePendingAttack((int)SelectedRocket, PlayerPreferenceManager.GetRocketAttack(SelectedRocket));
				PlayerPreferenceManager.DecreaseRocketAttack(SelectedRocket);
			}
			SetRocketAttributes();
			return;
		}
		
		if(PlayerPreferenceManager.GetRocketAttack(SelectedRocket) >= RocketAttributeInfo[SelectedRocket].UpgradeLevel) {
			return;
		}
		PlayerPreferenceManager.IncreaseRocketAttack(SelectedRocket);
		SetRocketAttributes();
		GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Success");
		// The tutorial step runs only after an immediate upgrade has raised the attack.
		if(!PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial()) {
			
			FindObjectOfType<MenusTutorialManager>().EnforceLevelOneSelection();
			GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "UpgradeWeapon", "Splash");
		}
	}

	/// <summary>
	/// Ignores NONE like SetBomb. Before the tutorial is done, each call triggers
	/// EnforceGoldIncrement and a log entry before the pack opens.
	/// </summary>
	public void SetRocket(RocketType type) {
		if(type != RocketType.NONE) {
			if(!PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial()) {
				FindObjectOfType<MenusTutorialManager>().EnforceGoldIncrement();
				
				GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "SelectRockect", "Splash");
			}
			SelectedRocket = type;
			OpenSelectedRocket();
		}
	}

	/// <summary>
	/// After the refresh, the buy and upgrade times are copied into TimerPreference.MissleBuy and
	/// MissleUpgrade, then the per-pack method sets the buttons and may equip.
	/// </summary>
	public void OpenSelectedRocket() {
		SetRocketAttributes();
		TimerPreference.MissleBuy = TimerPreference.GetMissleBuyTimer((int)SelectedRocket);
		TimerPreference.MissleUpgrade = TimerPreference.GetMissleUpgradeTimer((int)SelectedRocket, TimerPreference.GetMissleUpgradeLevel((int)SelectedRocket));
		switch(SelectedRocket) {
			case RocketType.STARTER:
				SetStarterRocketSelected(true);
				break;
			case RocketType.INTERMEDIATE:
				SetIntermediateRocketSelected(true);
				break;
			case RocketType.ADVANCED:
				SetAdvancedRocketSelected(true);
				break;
			case RocketType.EXPERT:
				SetExpertRocketSelected(true);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Rocket counterpart of SetcannonAttributes. It applies a finished pending upgrade, writes
	/// names, attack, prices and pod size, and tweens the bar over 0.5 s. It then chooses between
	/// the cap message, the buy countdown, the upgrade countdown and the upgrade button; no
	/// achievement is tied to the cap here.
	/// </summary>
	public void SetRocketAttributes() {
		
		if(TimerPreference.GetMisslePendingAttack((int)SelectedRocket) > 0 && 
			TimerPreference.CanUseMissleUpgrade((int)SelectedRocket, TimerPreference.GetMissleUpgradeLevel((int)SelectedRocket))) {
			PlayerPreferenceManager.IncreaseRocketAttack(SelectedRocket);
			TimerPreference.SetMisslePendingAttack((int)SelectedRocket, 0.0f);
			TimerPreference.IncrementMissleUpgradeLevel((int)SelectedRocket);
		}

		RocketAttributes RA = RocketAttributeInfo[SelectedRocket];

		RocketName1.text = RA.Name;
		RocketAttack1.text = PlayerPreferenceManager.GetRocketAttack(SelectedRocket).ToString();
		RocketPrice1.text = RA.Price.ToString();

		RocketName2.text = RA.Name;
		RocketAttack2.text = PlayerPreferenceManager.GetRocketAttack(SelectedRocket).ToString();
		RocketPrice2.text = RA.UpgradePrice.ToString(); 

		RocketPod1.text = RA.PodSize.ToString();
		RocketPod2.text = RA.PodSize.ToString();
		Debug.Log("Percentage:" + PlayerPreferenceManager.GetPercentageRocketAttack(SelectedRocket));
		LeanTween.scaleX(RocketUpgradeLevelBar, PlayerPreferenceManager.GetPercentageRocketAttack(SelectedRocket), 0.5f);
		RocketAttackLimitSttaement.text = string.Format("{0} ATTACK", RA.UpgradeLevel);

		RocketBuyProblem.gameObject.SetActive(false);
		RocketBuyButton.SetActive(true);

		// Exact-equality cap test; EXPERT at 570 attack shows 'No Further Upgrades!' with the
		// ticker at 0.
		if(PlayerPreferenceManager.GetRocketAttack(SelectedRocket) == RocketAttributeInfo[SelectedRocket].UpgradeLevel) {
			RocketUpgradeProblem.text = "No Further Upgrades!";
			RocketUpgradeProblem.GetComponent<TimerTicker>().SetTicker(0);
			RocketUpgradeProblem.gameObject.SetActive(true);
			RocketUpgradeButton.SetActive(false);
			RocketUpgradeRushButton.SetActive(false);
		}
		else if(!TimerPreference.CanUseMissle((int)SelectedRocket)) {
			RocketUpgradeProblem.GetComponent<TimerTicker>().SetTicker((float)(TimerPreference.GetMissleBuyTimer((int)SelectedRocket) - DateTime.UtcNow).TotalSeconds);
			RocketUpgradeProblem.gameObject.SetActive(true);
			RocketUpgradeButton.SetActive(false);
			RocketUpgradeRushButton.SetActive(true);
		}
		else {
			RocketUpgradeProblem.gameObject.SetActive(false);
			RocketUpgradeRushButton.SetActive(false);

			if(!TimerPreference.CanUseMissleUpgrade((int)SelectedRocket, TimerPreference.GetMissleUpgradeLevel((int)SelectedRocket))) {
				RocketUpgradeProblem.GetComponent<TimerTicker>().SetTicker((float)(TimerPreference.GetMissleUpgradeTimer((int)SelectedRocket, TimerPreference.GetMissleUpgradeLevel((int)SelectedRocket)) - DateTime.UtcNow).TotalSeconds);
				RocketUpgradeProblem.gameObject.SetActive(true);
				RocketUpgradeButton.SetActive(false);
				RocketUpgradeRushButton.SetActive(true);
			}
			else {
				RocketUpgradeButton.SetActive(true);
				RocketUpgradeRushButton.SetActive(false);
			}

		}
	}

	/// <summary>
	/// Same pattern as the cannon selectors but without a helicopter gate; STARTER is equipped when
	/// bought, unlocked and past its buy timer.
	/// </summary>
	void SetStarterRocketSelected(bool set) {
		foreach(GameObject g in RocketUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in RocketSelected) {
			g.SetActive(false);
		}
		RocketSelected[0].SetActive(true);
		RocketUnSelected[0].SetActive(false);
		
		if(PlayerPreferenceManager.IsRocketBought(RocketType.STARTER)) {
			RocketBuyPanel.SetActive(false);
			RocketupgradePanel.SetActive(true);
		}
		else {
			RocketBuyPanel.SetActive(true);
			RocketupgradePanel.SetActive(false);
		}
		

		if(PlayerPreferenceManager.IsRocketLocked(RocketType.STARTER)) {
			RocketBuyButton.SetActive(false);
			RocketBuyProblem.text = "LOCKED!";
			RocketBuyProblem.gameObject.SetActive(true);
		}
		else {
			RocketBuyButton.SetActive(true);
			RocketBuyProblem.gameObject.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsRocketBought(RocketType.STARTER) && 
			!PlayerPreferenceManager.IsRocketLocked(RocketType.STARTER) && 
			TimerPreference.CanUseMissle((int)SelectedRocket)) {
			moveEquipTo(RocketType.STARTER);
		}
	}

	void SetIntermediateRocketSelected(bool set) {
		foreach(GameObject g in RocketUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in RocketSelected) {
			g.SetActive(false);
		}
		RocketSelected[1].SetActive(true);
		RocketUnSelected[1].SetActive(false);
		if(PlayerPreferenceManager.IsRocketBought(RocketType.INTERMEDIATE)) {
			RocketBuyPanel.SetActive(false);
			RocketupgradePanel.SetActive(true);
		}
		else {
			RocketBuyPanel.SetActive(true);
			RocketupgradePanel.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsRocketLocked(RocketType.INTERMEDIATE)) {
			RocketBuyButton.SetActive(false);
			RocketBuyProblem.text = "LOCKED!";
			RocketBuyProblem.gameObject.SetActive(true);
		}
		else {
			RocketBuyButton.SetActive(true);
			RocketBuyProblem.gameObject.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsRocketBought(RocketType.INTERMEDIATE) && 
			!PlayerPreferenceManager.IsRocketLocked(RocketType.INTERMEDIATE) && 
			TimerPreference.CanUseMissle((int)SelectedRocket)) {
			moveEquipTo(RocketType.INTERMEDIATE);
		}
	}

	void SetAdvancedRocketSelected(bool set) {
		foreach(GameObject g in RocketUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in RocketSelected) {
			g.SetActive(false);
		}
		RocketSelected[2].SetActive(true);
		RocketUnSelected[2].SetActive(false);
		if(PlayerPreferenceManager.IsRocketBought(RocketType.ADVANCED)) {
			RocketBuyPanel.SetActive(false);
			RocketupgradePanel.SetActive(true);
		}
		else {
			RocketBuyPanel.SetActive(true);
			RocketupgradePanel.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsRocketLocked(RocketType.ADVANCED)) {
			RocketBuyButton.SetActive(false);
			RocketBuyProblem.text = "LOCKED!";
			RocketBuyProblem.gameObject.SetActive(true);
		}
		else {
			RocketBuyButton.SetActive(true);
			RocketBuyProblem.gameObject.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsRocketBought(RocketType.ADVANCED) && 
			!PlayerPreferenceManager.IsRocketLocked(RocketType.ADVANCED) && 
			TimerPreference.CanUseMissle((int)SelectedRocket)) {
			moveEquipTo(RocketType.ADVANCED);
		}
	}

	void SetExpertRocketSelected(bool set) {
		foreach(GameObject g in RocketUnSelected) {
			g.SetActive(true);
		}
		foreach(GameObject g in RocketSelected) {
			g.SetActive(false);
		}
		RocketSelected[3].SetActive(true);
		RocketUnSelected[3].SetActive(false);
		if(PlayerPreferenceManager.IsRocketBought(RocketType.EXPERT)) {
			RocketBuyPanel.SetActive(false);
			RocketupgradePanel.SetActive(true);
		}
		else {
			RocketBuyPanel.SetActive(true);
			RocketupgradePanel.SetActive(false);
		}
		Debug.Log("Is Expert Locked:" + PlayerPreferenceManager.IsRocketLocked(RocketType.EXPERT));
		if(PlayerPreferenceManager.IsRocketLocked(RocketType.EXPERT)) {
			RocketBuyButton.SetActive(false);
			RocketBuyProblem.text = "LOCKED!";
			RocketBuyProblem.gameObject.SetActive(true);
		}
		else {
			RocketBuyButton.SetActive(true);
			RocketBuyProblem.gameObject.SetActive(false);
		}
		
		if(PlayerPreferenceManager.IsRocketBought(RocketType.EXPERT) && 
			!PlayerPreferenceManager.IsRocketLocked(RocketType.EXPERT) && 
			TimerPreference.CanUseMissle((int)SelectedRocket)) {
			moveEquipTo(RocketType.EXPERT);
		}
	}


	/// <summary>
	/// The extra-slot button state follows the stored helicopter's EXTRA_SLOTS count.
	/// </summary>
	public void EnableDisableButtons() {
		if(AreExtraSlotsEnabled()) {
			EnableExtraSlot();	
		} else {
			DisableExtraSlot();
		}
	}

	/// <summary>
	/// True when the stored helicopter has at least one extra slot; of the four listed helicopters,
	/// only LITTLEBIRD (0) gives false.
	/// </summary>
	public bool AreExtraSlotsEnabled() {
	
		HeliAttributes ha = HeliAttributeDictionary[PlayerPreferenceManager.GetSelectedHelicopter()];
		
		return (ha.EXTRA_SLOTS < 1) ? false : true;
	}

	/// <summary>
	/// Bombs are refused only for LITTLEBIRD; every other helicopter type returns true.
	/// </summary>
	public bool AreBombsEnabled() {
		if(PlayerPreferenceManager.GetSelectedHelicopter() == StoreUIManager.StoreHeliType.LITTLEBIRD) {
			Debug.Log("Bombs not allowed");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Hides both looks of the extra-slot section and shows its disabled button.
	/// </summary>
	public void DisableExtraSlot() {
		ExtraSlots0.SetActive(false);	
		ExtraSlots1.SetActive(false);	
		ExtraSlotsButton.SetActive(false);	
		ExtraSlotsButtonDisabled.SetActive(true);	
	}

	/// <summary>
	/// Enabling resets the section to its normal, unhighlighted look.
	/// </summary>
	public void EnableExtraSlot() {
		ExtraSlots0.SetActive(true);	
		ExtraSlots1.SetActive(false);
		ExtraSlotsButton.SetActive(true);	
		ExtraSlotsButtonDisabled.SetActive(false);	
	}	

	public void DisableBombs() {
		Bombs0.SetActive(false);	
		Bombs1.SetActive(false);	
		BombButton.SetActive(false);	
		BombButtonDisabled.SetActive(true);
	
	}

	public void EnableBombs() {
		Bombs0.SetActive(true);	
		Bombs1.SetActive(false);
		BombButton.SetActive(true);	
		BombButtonDisabled.SetActive(false);
	}
	
	/// <summary>
	/// Swaps the cannon button between its normal and highlighted look.
	/// </summary>
	public void SelectCannon(bool selected) {
		Cannon0.SetActive(!selected);
		Cannon1.SetActive(selected);
	}

	public void SelectRocket(bool selected) {
		RocketPods0.SetActive(!selected);
		RocketPods1.SetActive(selected);
	}

	/// <summary>
	/// When bombs are not allowed, only the disabled button is shown, and Bombs0 and Bombs1 keep
	/// their previous state.
	/// </summary>
	public void SelectBomb(bool selected) {
		if(!AreBombsEnabled()) {
			BombButton.SetActive(false);
			BombButtonDisabled.SetActive(true);
		} else {
			BombButton.SetActive(true);
			BombButtonDisabled.SetActive(false);
			Bombs0.SetActive(!selected);
			Bombs1.SetActive(selected);
		}
	}

	/// <summary>
	/// Does nothing on helicopters without extra slots, leaving the state set by DisableExtraSlot.
	/// </summary>
	public void SelectExtraSlot(bool selected) {
		if(!AreExtraSlotsEnabled()) {
			return;
		}
		ExtraSlots0.SetActive(!selected);
		ExtraSlots1.SetActive(selected);
	}

	/// <summary>
	/// Default entry point, which logs the choice.
	/// </summary>
	public void SelectOption(WorkshopOption option) {
		SelectOption(option, true);
	}

	/// <summary>
	/// Switches the workshop to one section. Extra-slot availability is refreshed first, then
	/// SelectedOption is stored, because SetLocks and SetEquip switch on it. Each weapon section
	/// loads its stored selection, highlights its button and shows its panels. EXTRA_SLOT loads no
	/// weapon and places the play button in its own position.
	/// </summary>
	public void SelectOption(WorkshopOption option, bool shouldLog) {
		EnableDisableButtons();
		SelectedOption = option;

		switch(SelectedOption) {
			case WorkshopOption.BOMB:
				SetBomb(PlayerPreferenceManager.GetSelectedBomb());
				SelectBomb(true);
				SelectCannon(false);
				SelectRocket(false);
				SelectExtraSlot(false);

				ShowBombInfoPanel(true);
				ShowBombSelectionPanel(true);

				PlayButton.GetComponent<PositionPlay>().PositionOtherwise();
				if(shouldLog) {
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Bombs");
				}
				break;
			case WorkshopOption.ROCKET:
				SetRocket(PlayerPreferenceManager.GetSelectedRocket());
				SelectBomb(false);
				SelectCannon(false);
				SelectRocket(true);
				SelectExtraSlot(false);

				ShowRocketInfoPanel(true);
				ShowRocketSelectionPanel(true);
				// Before the tutorial is done, opening rockets calls EnforceStarterPack and logs
				// the step.
				if(!PlayerPreferenceManager.GetHasBeenThroughWorkshopTutorial()) {
					FindObjectOfType<MenusTutorialManager>().EnforceStarterPack();
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.TutorialFlow, "RocketPodButton", "Splash");
				}
				PlayButton.GetComponent<PositionPlay>().PositionOtherwise();
				if(shouldLog) {
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "RocketPods");
				}
				break;
			case WorkshopOption.CANNON:
				SetCannon(PlayerPreferenceManager.GetSelectedCannon());
				SelectBomb(false);
				SelectCannon(true);
				SelectRocket(false);
				SelectExtraSlot(false);

				ShowCannonInfoPanel(true);
				ShowCannonSelectionPanel(true);
				PlayButton.GetComponent<PositionPlay>().PositionOtherwise();
				if(shouldLog) {
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Cannon");
				}
				break;
			case WorkshopOption.EXTRA_SLOT:
				SelectBomb(false);
				SelectCannon(false);
				SelectRocket(false);
				SelectExtraSlot(true);

				ShowExtraSlotInfoPanel(true);
				ShowExtraSlotSelectionPanel(true);
				PlayButton.GetComponent<PositionPlay>().PositionOnExtraSlots();
				if(shouldLog) {
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "Extra");
				}
				break;
		}
		// For EXTRA_SLOT both calls reach their default cases, though GetLockString is still
		// queried.
		SetLocks();
		SetEquip(shouldLog);
	}

	// Info Panel and Selection Show
	public void ShowCannonInfoPanel(bool show) {
		// Showing one info panel hides the other three by calling their Show methods with false; a
		// false call never recurses, so these calls cannot loop.
		CannonInfoPanel.SetActive(show);
		if(show) {
			ShowBombInfoPanel(false);
			ShowRocketInfoPanel(false);
			ShowExtraSlotInfoPanel(false);
		}
	}

	/// <summary>
	/// Selection panels hide each other directly rather than through the Show methods.
	/// </summary>
	public void ShowCannonSelectionPanel(bool show) {
		CannonSelectionPanel.SetActive(show);
		if(show) {
			BombSelectionPanel.SetActive(false);
			RocketSelectionPanel.SetActive(false);
			ExtraSlotSelectionPanel.SetActive(false);
		}
	}

	public void ShowBombInfoPanel(bool show) {
		BombInfoPanel.SetActive(show);
		if(show) {
			ShowCannonInfoPanel(false);
			ShowRocketInfoPanel(false);
			ShowExtraSlotInfoPanel(false);
		}
	}

	public void ShowBombSelectionPanel(bool show) {
		BombSelectionPanel.SetActive(show);
		if(show) {
			RocketSelectionPanel.SetActive(false);
			ExtraSlotSelectionPanel.SetActive(false);
			CannonSelectionPanel.SetActive(false);
		}
	}

	public void ShowRocketInfoPanel(bool show) {
		RocketInfoPanel.SetActive(show);
		if(show) {
			ShowCannonInfoPanel(false);
			ShowBombInfoPanel(false);
			ShowExtraSlotInfoPanel(false);
		}
	}

	public void ShowRocketSelectionPanel(bool show) {
		RocketSelectionPanel.SetActive(show);
		if(show) {
			BombSelectionPanel.SetActive(false);
			ExtraSlotSelectionPanel.SetActive(false);
			CannonSelectionPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Showing it hides the other three info panels through their Show methods.
	/// </summary>
	public void ShowExtraSlotInfoPanel(bool show) {
		if(show) {
			ShowBombInfoPanel(false);
			ShowRocketInfoPanel(false);
			ShowCannonInfoPanel(false);
		}
	}

	/// <summary>
	/// Also hides the rocket and bomb tabs, so they appear only after a slot is picked through
	/// SelectSlot. The slot buttons are rebuilt on every call: all off, then the first EXTRA_SLOTS
	/// on, e.g. 2 for HIND and 4 for APACHE, so SlotObjects needs four entries.
	/// </summary>
	public void ShowExtraSlotSelectionPanel(bool show) {
		ExtraSlotSelectionPanel.SetActive(show);
		ShowSlotSelectionTab(false);
		if(show) {
			BombSelectionPanel.SetActive(false);
			RocketSelectionPanel.SetActive(false);
			CannonSelectionPanel.SetActive(false);
		}
		foreach(GameObject g in SlotObjects) {
			g.SetActive(false);
		}
		HeliAttributes attributes = HeliAttributeDictionary[PlayerPreferenceManager.GetSelectedHelicopter()];
		
		for(int i=0; i < attributes.EXTRA_SLOTS; i++) {
			SlotObjects[i].SetActive(true);
		}
	}

	/// <summary>
	/// Default overload, which logs.
	/// </summary>
	public void SetEquip() {
		SetEquip(true);
	}

	/// <summary>
	/// Redraws the equip markers from the stored selections for the current section, without
	/// touching storage or HeliView. The log name uses the enum value plus one, e.g. ORANGE (1)
	/// logs 'SelectCannon2'; a NONE bomb or rocket (4) marks nothing and logs a 5.
	/// </summary>
	public void SetEquip(bool shouldLog) {
		switch(SelectedOption) {
			case WorkshopOption.CANNON:
				CannonType cannonType = PlayerPreferenceManager.GetSelectedCannon();
				for(int i=0; i < 4; i++) {
					if(i == (int)cannonType) {
						CannonEquipTexts[i].SetActive(true);
					} else {
						CannonEquipTexts[i].SetActive(false);
					}
				}
				if(shouldLog) {
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectCannon" + (((int)cannonType)+1));
				}
				break;
			case WorkshopOption.BOMB:
				BombType bombType = PlayerPreferenceManager.GetSelectedBomb();
				for(int i=0; i < 4; i++) {
					if(i == (int)bombType) {
						BombEquipTexts[i].SetActive(true);
					} else {
						BombEquipTexts[i].SetActive(false);
					}
				}
				if(shouldLog) {
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectBomb" + (((int)bombType)+1));
				}
				break;
			case WorkshopOption.ROCKET:
				RocketType rocketType = PlayerPreferenceManager.GetSelectedRocket();
				for(int i=0; i < 4; i++) {
					if(i == (int)rocketType) {
						RocketEquipTexts[i].SetActive(true);
					} else {
						RocketEquipTexts[i].SetActive(false);
					}
				}
				if(shouldLog) {
					GAEventLogger.AppendAndLogEvent(ref GAEventLogger.MainGameFlow, "SelectRocketPod" + (((int)rocketType)+1));
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Lock icons come from a per-section string: character i stands for item i, '0' shows its lock
	/// and any other character hides it, so '1100' locks the last two. Only as many items as the
	/// string has characters are touched, so the string must not be longer than the lock array.
	/// </summary>
	public void SetLocks() {
		string lockString = PlayerPreferenceManager.GetLockString(SelectedOption);
		Debug.Log("LockString" + lockString);
		switch(SelectedOption) {
			case WorkshopOption.CANNON:
				for(int i=0; i < lockString.Length; i++) {
					if(lockString[i] == '0') {
						CannonLocks[i].SetActive(true);
					} else {
						CannonLocks[i].SetActive(false);
					}
				}
				break;
			case WorkshopOption.BOMB:
				for(int i=0; i < lockString.Length; i++) {
					if(lockString[i] == '0') {
						BombLocks[i].SetActive(true);
					} else {
						BombLocks[i].SetActive(false);
					}
				}
				break;
			case WorkshopOption.ROCKET:
				for(int i=0; i < lockString.Length; i++) {

					if(lockString[i] == '0') {
						RocketLocks[i].SetActive(true);
					} else {
						RocketLocks[i].SetActive(false);
					}
				}
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// When the screen appears, it opens the cannon section without logging, shows only the
	/// helicopter model whose index equals the stored StoreHeliType value, and draws that
	/// helicopter's weapons.
	/// </summary>
	public override void OnAppear() {
		base.OnAppear();
		SelectOption(WorkshopOption.CANNON, false);
		for(int i=0; i<Helis.Length; i++) {
			if(i == (int)PlayerPreferenceManager.GetSelectedHelicopter()) {
				Helis[i].SetActive(true);
			} else {
				Helis[i].SetActive(false);
			}
		}

		HeliView();
	}

	public override void OnDisappear() {
		base.OnDisappear();
	}

	/// <summary>
	/// True only when each cannon's stored attack is at least its static limit; with &gt;=, a
	/// cannon exactly at the limit counts.
	/// </summary>
	public static bool AllGunsFullyUpgraded() {
		if(PlayerPreferenceManager.GetCannonAttack(CannonType.YELLOW) >= YELLOW_CANNON_ATTACK_LIMIT &&
				PlayerPreferenceManager.GetCannonAttack(CannonType.ORANGE) >= ORANGE_CANNON_ATTACK_LIMIT &&
				PlayerPreferenceManager.GetCannonAttack(CannonType.RED) >= RED_CANNON_ATTACK_LIMIT &&
				PlayerPreferenceManager.GetCannonAttack(CannonType.BLUE) >= BLUE_CANNON_ATTACK_LIMIT) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only when each pack's stored attack is at least its static limit, compared the same way
	/// as the cannons.
	/// </summary>
	public static bool AllRocketsFullyUpgraded() {
		if(PlayerPreferenceManager.GetRocketAttack(RocketType.STARTER) >= STARTER_ROCKET_ATTACK_LIMIT &&
				PlayerPreferenceManager.GetRocketAttack(RocketType.INTERMEDIATE) >= INTERMEDIATE_ROCKET_ATTACK_LIMIT &&
				PlayerPreferenceManager.GetRocketAttack(RocketType.ADVANCED) >= ADVANCED_ROCKET_ATTACK_LIMIT &&
				PlayerPreferenceManager.GetRocketAttack(RocketType.EXPERT) >= EXPERT_ROCKET_ATTACK_LIMIT) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True once all four bombs are marked bought, the same condition BuyBomb uses for its
	/// achievement.
	/// </summary>
	public static bool AllBombsBought() {
		if(PlayerPreferenceManager.IsBombBought(BombType.SMALL) &&
				PlayerPreferenceManager.IsBombBought(BombType.MEDIUM) &&
				PlayerPreferenceManager.IsBombBought(BombType.LARGE) &&
				PlayerPreferenceManager.IsBombBought(BombType.GIANT)) {
			return true;
		}
		return false;
	}	
	public void ShowPlayButton(bool isVisible) {
		PlayButton.gameObject.SetActive(isVisible);
	}

	/// <summary>
	/// Pays off the remaining bomb buy time with gold: the seconds left become minutes, are divided
	/// by Constants.PerGoldTime and rounded up. If PerGoldTime were 2, 270 s left gives 4.5 / 2 =
	/// 2.25, so 3 gold. With too little gold the timer stays, and the panel is refreshed either
	/// way.
	/// </summary>
	private void OnBombRush() {
		int gold = (int)Mathf.Ceil((float)((TimerPreference.GetBombBuyTimer((int)SelectedBomb) - DateTime.UtcNow).TotalSeconds / 60) / Constants.PerGoldTime);
		if(gold <= PlayerPreferenceManager.GetGold()) {
			TimerPreference.ClearBombBuyTimer((int)SelectedBomb);
			PlayerPreferenceManager.AddGold(-1 * gold);
		}
		SetBombAttributes();
	}

	/// <summary>
	/// Rushes the buy timer while it runs, otherwise the upgrade timer of the current level, using
	/// the same gold formula as OnBombRush.
	/// </summary>
	private void OnMissleRush() {
		if(!TimerPreference.CanUseMissle((int)SelectedRocket)) {
				int gold = (int)Mathf.Ceil((float)((TimerPreference.GetMissleBuyTimer((int)SelectedRocket) - DateTime.UtcNow).TotalSeconds / 60) / Constants.PerGoldTime);
				if(gold <= PlayerPreferenceManager.GetGold()) {
					TimerPreference.ClearMissleBuyTimer((int)SelectedRocket);
					PlayerPreferenceManager.AddGold(-1 * gold);
				}
			} else {
				int gold = (int)Mathf.Ceil((float)((TimerPreference.GetMissleUpgradeTimer((int)SelectedRocket, TimerPreference.GetMissleUpgradeLevel((int)SelectedRocket)) - DateTime.UtcNow).TotalSeconds / 60) / Constants.PerGoldTime);
				if(gold <=	PlayerPreferenceManager.GetGold()) {
					TimerPreference.ClearMissleUpgradeTimer((int)SelectedRocket, TimerPreference.GetMissleUpgradeLevel((int)SelectedRocket));
					PlayerPreferenceManager.AddGold(-1 * gold);
				}
			}
			SetRocketAttributes();
	}

	/// <summary>
	/// Cannon version of OnMissleRush: the buy timer first, then the upgrade timer of the current
	/// level, followed by a panel refresh.
	/// </summary>
	private void OnCannonRush() {
		if(!TimerPreference.CanUseCannon((int)SelectedCannon)) {
				int gold = (int)Mathf.Ceil((float)((TimerPreference.GetCannonBuyTimer((int)SelectedCannon) - DateTime.UtcNow).TotalSeconds / 60) / Constants.PerGoldTime);
				if(gold <= PlayerPreferenceManager.GetGold()) {
					TimerPreference.ClearCannonBuyTimer((int)SelectedCannon);
					PlayerPreferenceManager.AddGold(-1 * gold);
				}
			} else {
				int gold = (int)Mathf.Ceil((float)((TimerPreference.GetCannonUpgradeTimer((int)SelectedCannon, TimerPreference.GetCannonUpgradeLevel((int)SelectedCannon)) - DateTime.UtcNow).TotalSeconds / 60) / Constants.PerGoldTime);
				if(gold <= PlayerPreferenceManager.GetGold()) {
					TimerPreference.ClearCannonUpgradeTimer((int)SelectedCannon, TimerPreference.GetCannonUpgradeLevel((int)SelectedCannon));
					PlayerPreferenceManager.AddGold(-1 * gold);
				}
			}
			SetcannonAttributes();
	}

	/// <summary>
	/// Read-only views of the on-screen selections for other classes; they do not reflect the
	/// stored equipped items.
	/// </summary>
	public BombType _SelectedBomb {
		get {
			return SelectedBomb;
		}
	}

	public RocketType _SelectedMissle {
		get {
			return SelectedRocket;
		}
	}

	public CannonType _SelectedCannon {
		get {
			return SelectedCannon;
		}
	}

}
