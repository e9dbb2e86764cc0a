/*
 * Describes each kind of game item and builds those descriptions lazily, one per ItemName.
 * getByName caches instances in itemTypes. The constructor first runs SetDefaults, which sets
 * fileName and a default use that activates nearby objects, and then runs the loader for that name
 * from itemTypeLoaders, which may override flags, hand strategy, dialogue key, sounds or use. Only
 * after that does it load icons, the held sprite or mesh, and sounds from Resources, because those
 * paths and branches depend on what the loader set. An ItemName without a loader keeps the
 * defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemType
{
	/// <summary>
	/// Shared by every ItemType: the pooled object whose children hold one mesh per fileName. It is
	/// fetched when the first mesh-shown item is built and reused for every later one.
	/// </summary>
	public static GameObject itemPrefabs = null;
	/// <summary>
	/// These defaults hold for any item whose loader leaves them untouched.
	/// </summary>
	public bool selectable = true;
	public bool isWeapon;
	public bool isInRightHand = true;

	public bool isCollectional;
	public bool spendable;
	public bool selfUsable;

	public ShowItemInHandStrategy handStrategy;

	public string itemDialogue;
	/// <summary>
	/// Sound names set by a loader, which the constructor turns into clips in itemSounds; stays
	/// null for items without sounds.
	/// </summary>
	private List<string> itemSoundsNames = null;
	public List<AudioClip> itemSounds = new List<AudioClip>();

	/// <summary>
	/// Radius of the default use's overlap circle. The default use reads it at call time, so a
	/// loader's value applies even though the loader runs after SetDefaults.
	/// </summary>
	public float influenceRadius = 4f;
	/// <summary>
	/// Takes a world point and the item instance and returns whether using it had an effect;
	/// SetDefaults assigns the area-activation default before any loader can replace it.
	/// </summary>
	public Func<Vector2, Item, bool> use;

	/// <summary>
	/// Per-name setup, run by the constructor after SetDefaults. Keys must be unique: the
	/// collection initializer calls Add, so a duplicate ItemName would throw when the class is
	/// first initialized. Some entries point to ItemTypesData methods instead of inline lambdas.
	/// </summary>
	static private Dictionary<ItemName, Action<ItemType>> itemTypeLoaders = new Dictionary<ItemName, Action<ItemType>> {
			{ ItemName.AXE, (ItemType x) => {
					x.isWeapon = true;
					// ShowInHandViaMesh makes the constructor take a mesh from the itemPrefabs
					// child named after fileName, and weaponIconFileName selects the icon under
					// UI/WeaponIcons.
					x.handStrategy = new ShowInHandViaMesh();
					x.weaponIconFileName = "Axe";
					x.itemDialogue = "axeDialogue";
					return;
				}},

			{ ItemName.SPEAR, (ItemType x) => {
					x.isWeapon = true;
					x.handStrategy = new ShowInHandViaMesh();
					x.weaponIconFileName = "Spear";
					x.itemDialogue = "spearDialogue";
					return;
				}},
			{ ItemName.RED_KNIGHT_SWORD, (ItemType x) => {
					x.isWeapon = true;
					x.handStrategy = new ShowInHandViaMesh();
					x.weaponIconFileName = "Sword";
					x.itemDialogue = "redKnightSwordDialogue";
					return;
				}},
			{ ItemName.HORN, (ItemType x) => {
					x.selfUsable = true;
					x.selectable = false;
					// HORN keeps the default use but with radius 10 instead of 4, so its search
					// area is (10/4)² = 6.25 times larger.
					x.influenceRadius = 10f;				
					x.isInRightHand = false;
					x.handStrategy = new ShowInHandViaObject();
					// The constructor loads this as Sounds/ + fileName + /newhorn, which gives
					// itemSounds one clip.
					x.itemSoundsNames = new List<string>{"newhorn"};
					x.itemDialogue = "hornDialogue";
					return;
				}},
			{ ItemName.GHOST_POTION, (ItemType x) => {
					x.spendable = true;
					x.selectable = false;
					x.selfUsable = true;
					x.isInRightHand = false;
					x.handStrategy = new ShowInHandViaObject();
					// Replaces the area-activation default, so drinking touches no Activatable and
					// always reports success.
					x.use = (point, item) => {
						SceneManager.vikingControl.BecomeBodiless(10f);
						return true;
					};
					x.itemSoundsNames = new List<string> {"drinkPotion"};
					x.itemDialogue = "ghostPotionDialogue";
					return;
				}},
			{ ItemName.EGG, (ItemType x) => {
					x.itemDialogue = "eggDialogue";
					return;
				}},
			{ ItemName.BATTERY, (ItemType x) => {
					x.itemDialogue = "batteryDialogue";
					return;
				}},
			{ ItemName.EMPTY_BUCKET, (ItemType x) => {
					x.itemDialogue = "emptyBucketDialogue";
					return;
				}},
			{ ItemName.FULL_BUCKET, (ItemType x) => {
					x.itemDialogue = "fullBucketDialogue";
					return;
				}},
			{ ItemName.PINCERS, (ItemType x) => {
					x.itemDialogue = "pincersDialogue";
					return;
				}},
			{ ItemName.ICE_SWORD, (ItemType x) => {
					x.handStrategy = new ShowInHandViaMesh();
					x.isWeapon = true;
					x.weaponIconFileName = "Sword";
					x.itemDialogue = "iceSwordDialogue";
					return;
				}},
			{ ItemName.CAGE_KEY, (ItemType x) => {
					x.itemDialogue = "cageKeyDialogue";
					return;
				}},
			{ ItemName.CANDLESTICK, (ItemType x) => {
					x.itemDialogue = "candlestickDialogue";
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.spendable = true;
					x.isInRightHand = true;
					return;
				}},
			{ ItemName.ARROW, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "arrowDialogue";
					return;
				}},
			{ ItemName.POT, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "potDialogue";
					return;
				}},
			{ ItemName.POT_FLOWER, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "potFlowerDialogue";
					return;
				}},
			{ ItemName.POT_FLOWER_BEES, ItemTypesData.PotWithBees},
			{ ItemName.MUSHROOMS, (ItemType x) => {
					x.itemDialogue = "mushroomsDialogue";
					return;
				}},
			{ ItemName.ROPE_TRAP, (ItemType x) => {
					x.itemDialogue = "ropeTrapDialogue";
					return;
				}},
			{ ItemName.STRINGS, (ItemType x) => {
					x.itemDialogue = "stringsDialogue";
					return;
				}},
			{ ItemName.SLIPPERNESS_POTION, (ItemType x) => {
					x.itemDialogue = "slippernessPotionDialogue";
					return;
				}},
			{ ItemName.MEAT, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "meatDialogue";
					return;
				}},
			{ ItemName.FISH, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "fishDialogue";
					return;
				}},
			{ ItemName.FISH_SWORD, (ItemType x) => {
					x.spendable = true;
					x.isWeapon = true;
					x.weaponIconFileName = "FishSword";
					x.handStrategy = new ShowInHandViaMesh();
					x.itemDialogue = "fishSwordDialogue";
					return;
				}},
			{ ItemName.DRAGON_BLOOD, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "dragonBloodDialogue";
					return;
				}},
			{ ItemName.SWORD_JABBERWOCKY, (ItemType x) => {
					x.isWeapon = true;
					x.handStrategy = new ShowInHandViaMesh();
					x.weaponIconFileName = "Sword";
					x.itemDialogue = "jabberSwordDialogue";
					return;
				}},
			{ ItemName.CARROT, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "carrotDialogue";
					return;
				}},
			{ ItemName.CABBAGE, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "cabbageDialogue";
					return;
				}},
			{ ItemName.BREAD_CAKE, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "breadDialogue";
					return;
				}},
			{ ItemName.FISHING_ROD, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "fishingRodDialogue";
					return;
				}},
			{ ItemName.MAGNET_FISHING_ROD, (ItemType x) => {
					x.spendable = true;
					x.selectable = false;
					x.handStrategy = new ShowInHandViaObject();
					x.itemDialogue = "magnetFishingRodDialogue";
					return;
				}},
			{ ItemName.MAGNET, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "magnetDialogue";
					return;
				}},
			{ ItemName.GOLD, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "goldDialogue";
					return;
				}},
			{ ItemName.MASK, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "maskDialogue";
					return;
				}},
			{ ItemName.LEAFS, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "leafsDialogue";
					return;
				}},
			{ ItemName.FEATHER, (ItemType x) => {
					x.spendable = true;
					x.selectable = false;
					x.handStrategy = new ShowInHandViaObject();
					x.itemDialogue = "featherDialogue";
					return;
				}},
			{ ItemName.TOMATO_SOUP, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "tomatoSoupDialogue";
					return;
				}},
			{ ItemName.JABBERWOCKY, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "jabberwockyDialogue";
					return;
				}},
			{ ItemName.LANTERN, ItemTypesData.Flashlight},
			{ ItemName.TRIBESMEN_COSTUME, (ItemType x) => {
					x.spendable = false;
					x.selfUsable = true;
					// Returns false when the viking has no Costume component, so the use counts as
					// having had no effect.
					x.use = (point, item) => {
						Costume costume = SceneManager.viking.GetComponent<Costume>();
						if (costume != null) 
						{
							costume.Change();
							return true;
						}
						return false;
					};
					x.itemDialogue = "tribesmanCostumeDialogue";
					return;
				}},
			{ ItemName.LOW_BATTERY, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "lowBatteryDialogue";
					return;
				}},
			{ ItemName.PICK, (ItemType x) => {
					x.handStrategy = new ShowInHandViaObject();
					x.spendable = true;
					x.itemDialogue = "pickDialogue";
					return;
				}},
			{ ItemName.STONE, (ItemType x) => {
					x.spendable = true;
					x.itemDialogue = "stoneDialogue";
					return;
				}},
			{ ItemName.GOLDEN_GOBLET, ItemTypesData.GoldenGoblet},
			{ ItemName.AXE2, (ItemType x) => {
					x.isWeapon = true;
					x.handStrategy = new ShowInHandViaObject();
					x.weaponIconFileName = "Axe";
					x.itemDialogue = "doubleAxeDialogue";
					return;	
				}},
			{ ItemName.GEAR, (ItemType x) => {
					x.itemDialogue = "gearDialogue";
					return;
				}},
			{ ItemName.VALVE, (ItemType x) => {
					x.itemDialogue = "valveDialogue";
					return;
				}},
			{ ItemName.EMPTY_MUG, (ItemType x) => {
					x.itemDialogue = "emptyMugDialogue";
					return;
				}},
			{ ItemName.FULL_MUG, (ItemType x) => {
					x.itemDialogue = "fullMugDialogue";
					return;
				}},
			{ ItemName.EMPTY_PLATE, (ItemType x) => {
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.spendable = true;
					x.itemDialogue = "emptyPlateDialogue";
					return;
				}},
			{ ItemName.PAN_CAP, (ItemType x) => {
					// No itemDialogue is set here, so it stays null for this item.
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.spendable = true;
					x.isInRightHand = false;
					return;
				}},
			{ ItemName.FULL_PLATE, (ItemType x) => {
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.spendable = true;
					x.isInRightHand = true;
					x.itemDialogue = "fullPlateDialogue";
					return;
				}},
			{ ItemName.PORRIDGE, (ItemType x) => {
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.spendable = true;
					x.isInRightHand = true;
					x.itemDialogue = "porridgeDialogue";
					return;
				}},
			{ ItemName.MILK, (ItemType x) => {
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.spendable = true;
					x.isInRightHand = true;
					x.itemDialogue = "milkDialogue";
					return;
				}},
			{ ItemName.ENGINE_PIPE, (ItemType x) => {
					x.itemDialogue = "enginePipeDialogue";
					return;
				}},
			{ ItemName.CANNON_SHELL, (ItemType x) => {
					x.itemDialogue = "cannonShellDialogue";
					return;
				}},
			{ ItemName.NET_GUN, (ItemType x) => {
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.spendable = true;
					x.isInRightHand = true;
					x.itemDialogue = "netGunDialogue";
					return;
				}},
			{ ItemName.EXTINGUISHER, (ItemType x) => {
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.isInRightHand = true;
					x.itemDialogue = "extinguisherDialogue";
					return;
				}},
			{ ItemName.SPY_GLASS, (ItemType x) => {
					x.itemDialogue = "spyGlassDialogue";
					return;
				}},
			{ ItemName.SHIELD_BATTERY, (ItemType x) => {
					x.itemDialogue = "shieldBatteryDialogue";
					return;
				}},
			{ ItemName.HEALTH_PACK, (ItemType x) => {
					x.itemDialogue = "healthPackDialogue";
					return;
				}},
			{ ItemName.CAPTAIN_KEY, (ItemType x) => {
					x.itemDialogue = "captainKeyDialogue";
					return;
				}},
			{ ItemName.HAMMER, (ItemType x) => {
					x.itemDialogue = "hammerDialogue";
					x.handStrategy = new ShowInHandViaObject();
					x.selectable = false;
					x.spendable = true;
					x.isInRightHand = true;
					return;
				}},
	};

	/// <summary>
	/// Filled by getByName; it holds one instance per name, which every caller shares.
	/// </summary>
	public static Dictionary<ItemName, ItemType> itemTypes = new Dictionary <ItemName, ItemType>();

	/// <summary>
	/// The first request for a name constructs the ItemType and loads its resources, and later
	/// calls return that same instance. For example, two calls with ItemName.AXE construct it once.
	/// </summary>
	public static ItemType getByName(ItemName itemTypeName)
	{
		if (!itemTypes.ContainsKey(itemTypeName))
		{
			itemTypes[itemTypeName] = new ItemType(itemTypeName);
		}
		return itemTypes[itemTypeName];
	}

	public ItemName name;
	/// <summary>
	/// Set in SetDefaults by Extensions.GetStringValue. Used for the icon, sprite, mesh child,
	/// sound folder and PrefabPath.
	/// </summary>
	public string fileName; 					// name of fileName of sprite
	private string weaponIconFileName;			// name of item icon, if item is weapon
	public Sprite icon;
	public Sprite sprite;
	public Sprite weaponIcon;
	public Mesh mesh;	
	
	public ItemType(ItemName name)
	{
		// Must run before the loader. In the reverse order SetDefaults would overwrite every
		// custom use delegate and any fileName a loader set.
		SetDefaults(name);
		if (itemTypeLoaders.ContainsKey(name)) {
			itemTypeLoaders[name].Invoke(this);
		}
	
		// Assigned only after the loader, so a loader that reads x.name sees the enum's default
		// value.
		this.name = name;
		// The icon path is UI/ItemIcons/ + fileName; Resources.Load returns null when nothing is
		// at that path.
		icon = Resources.Load<Sprite>("UI/ItemIcons/" + fileName);
		// weaponIconFileName stays null unless a weapon loader set it, and concatenating null
		// gives just UI/WeaponIcons/.
		weaponIcon = Resources.Load<Sprite>("UI/WeaponIcons/" + weaponIconFileName);

		// Items whose loader left handStrategy null, or set ShowInHandViaObject, skip both
		// branches and get neither sprite nor mesh.
		if (handStrategy is ShowInHandViaSprite)
		{
			sprite = Resources.Load<Sprite>("UI/Items/" + fileName);
		}
		else if (handStrategy is ShowInHandViaMesh)
		{
			// Fetched from the pool once and handed straight back; the reference is kept only to
			// search its children for meshes.
			if (itemPrefabs == null)
			{
				itemPrefabs = PoolManager.GetGameObject("UI/ItemMeshes/ItemsPrefab");				
				PoolManager.ReturnGameObject(itemPrefabs);
			}
			if (itemPrefabs.transform.Find(fileName)==null)
			{
				Debug.Log("Item prefab not found: "+fileName);
			}
			// Reads the MeshFilter mesh of the child named after fileName.
			mesh = itemPrefabs.transform.Find(fileName).GetComponent<MeshFilter>().mesh;
		}

		// Each name becomes a clip at Sounds/<fileName>/<name>, added in list order; a clip that
		// fails to load is still added as null.
		if (itemSoundsNames != null && itemSoundsNames.Count > 0) 
		{
			foreach (String sound in itemSoundsNames) 
			{
				itemSounds.Add (
					Resources.Load<AudioClip>("Sounds/" + fileName + "/" + sound));
			}
		}
	}

	/// <summary>
	/// Path under UI/ItemPrefabs, built from fileName.
	/// </summary>
	public string PrefabPath {
		get { return "UI/ItemPrefabs/" + fileName; }
	}

	/// <summary>
	/// Sets the name-derived fileName and the default use before any loader runs.
	/// </summary>
	void SetDefaults(ItemName name) 
	{
		fileName = Extensions.GetStringValue(name);
		// The default use collects colliders within influenceRadius of the point on the
		// ActivatableObjects or Ground layers. It then asks each Activatable among them to
		// activate with this item.
		use = delegate(Vector2 point, Item item) {
			Collider2D[] colliders = Physics2D.OverlapCircleAll(point,
				                         influenceRadius, 1 << LayerMask.NameToLayer("ActivatableObjects") | 1 << LayerMask.NameToLayer("Ground"));
			bool activated = false;
			// Every Activatable is asked even after one succeeds; colliders without the component
			// are skipped.
			foreach (Collider2D collider in colliders)
			{
				Activatable activatable = collider.gameObject.GetComponent<Activatable>();
				if (activatable != null)
				{
					var result = activatable.RemoteActivate(item);
					if (result == ActivationResult.Successful)
					{
						activated = true;
					}
				}
			}
			// True if any activation succeeded. One non-successful result and one Successful
			// result give true, and no Activatable in range gives false.
			return activated;
		};
	}
}
