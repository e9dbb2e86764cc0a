/*
 * Keeps the player's item stacks in step with the level session's saved item counts and selected
 * index, and shows each stack as a pooled button icon on the inventory panel. Picking, spending
 * and removing items update the list, the session and the icons together. Newly picked icons fly
 * from the viking to the panel's center, grow, wait, then shrink into their slot while the other
 * icons slide over. A pick of a type already held gets its own temporary icon that flies to the
 * stack's slot and is then returned to the pool. Selection attaches the item to a hand object and
 * is saved as a list index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using RSG;
using System.Linq;
using System.Collections.Generic;

public class PlayerInventory : DieWithGloryScript {

	public GameObject itemHandle;
	public GameObject itemLeftHandle;
	[SerializeField]
	private Animator itemCarrierAnimator;

	//hidden
	private Item selectedItem;
	private GameObject inventoryPanel;
	/// <summary>
	/// Items created only to show in a hand during animations; they are never added to the list or
	/// the session.
	/// </summary>
	private List<Item> animationItems = new List<Item>();
	public List<Item> items = new List<Item>();
	/// <summary>
	/// Extra copies picked while a stack of their type already exists, each with its own flying
	/// icon and with parent set to that stack; they stay here until their flight ends or the stack
	/// is removed.
	/// </summary>
	private List<Item> pickingDuplicateItems = new List<Item>();
	public float toCenterTime = 0.5f;
	public float inCenterTime = 1.0f;
	public float placingTime = 0.7f;

	private static readonly Vector3 BIGGER_ICON_SCALE = new Vector3(2, 2);
	private static readonly Vector3 SMALL_ICON_SCALE = new Vector3(0.8f, 0.8f);
	/// <summary>
	/// Width of the icon prefab, used as the spacing between slots.
	/// </summary>
	private float iconSize;

	public event Action<Item> onPicked;
	public event Action<Item> onSelected;
	public event Action<Item> onUsed;
	public event Action<Item> onTriedToUse;

	public override void Awake() {
		base.Awake();

		inventoryPanel = GameObject.Find("InventoryPanel");
		// The size is read from the original prefab, not a pooled copy, before any icon is
		// created.
		iconSize = PoolManager.GetOriginalGameObject("UI/SampleItem").GetComponent<RectTransform>().sizeDelta.x;
		SceneManager.inventory = this;

		Initialize();
	}

	private Vector3 CenterPosition() {
		return -inventoryPanel.transform.localPosition;
	}

	protected override void LoadFromState(ScriptState scriptState) {
		base.LoadFromState(scriptState);
		Initialize();
	} 	

	public void Initialize() {
		ClearIcons();

		// In the Tavern the list is not rebuilt from the session, so whatever items it already
		// holds are kept.
		if(Singleton<LevelManager>.Instance.levelModel.name != Level.Tavern) {
			items = Singleton<LevelManager>.Instance.levelSession.Items.Pairs().ConvertAll(itemData => {
				var item = new Item(itemData.Key);
				item.amount = itemData.Value;
				CreateIcon(item);
				return item;
			});
		}
		
		// Icons are placed at once here because loading should not replay the pick animations.
		RealignIconsInstantly();

		var itemIndex = Singleton<LevelManager>.Instance.levelSession.SelectedItemIndex;
		// A saved index outside the list or pointing at a non-selectable item clears the
		// selection.
		if(itemIndex >= 0 && itemIndex < items.Count && items[itemIndex].itemType.selectable) {			
			ChangeSelectedItem(items[itemIndex]);
		} else {
			Deselect();
		}
	}

	private void ClearIcons() {
		if(inventoryPanel != null) {
			// Every Button under the panel is treated as an item icon.
			var buttons = inventoryPanel.GetComponentsInChildren<Button>();
			if(buttons != null) {
				for (int i = 0; i < buttons.Length; i++) {
					Destroy(buttons[i].gameObject);
				}
			}
		}
	}

	private bool IsSelected(Func<ItemType, bool> predicate) {
		return selectedItem == null ? false : predicate(selectedItem.itemType);		
	}

	public Item SelectedItem {
		get {
			return selectedItem;
		}
	}

	public bool IsSelected(ItemName name) {
		return IsSelected(x => x.name == name );
	}
	
	public ItemName SelectedItemName() {
		return selectedItem == null ? ItemName.None : selectedItem.Name;
	}

	public bool Contains(ItemName name) {
		return items.Any(x => x.itemType.name == name);
	}

	public bool Contains(Func<ItemType, bool> predicate) {
		return items.Any(x => predicate(x.itemType));
	}	

	public void Pick(ItemName name) {
		Pick(new Item(name));
	}

	/// <summary>
	/// The session count is raised before the list changes, and onPicked receives the existing
	/// stack when there is one, otherwise the new item.
	/// </summary>
	public void Pick(Item item, bool animate = true) {
		var existingItem = items.FirstOrDefault((otherItem) => otherItem.itemType == item.itemType);

		Singleton<LevelManager>.Instance.Change(x => {
			x.Items[item.Name]++;			
		});
		LogEvents(item);

		if (existingItem != null) {
			existingItem.amount++;
			SetCounter(existingItem);

			TransmuteToIcon(item, existingItem);

			// The new item is not added to the list; it only carries an icon that flies to its
			// parent's slot.
			item.parent = existingItem;
			pickingDuplicateItems.Add(item);

			RunRealignIconsAnimation(item);
		} else {
			items.Add(item);
			TransmuteToIcon(item);
			RunRealignIconsAnimation(item);

			// The first selectable item picked with nothing selected is equipped automatically.
			if (selectedItem == null && item.itemType.selectable) {
				ChangeSelectedItem(item);
			}
		}

		if (onPicked != null) {
			onPicked(existingItem == null ? item : existingItem);
		}

		if (item.itemType.isWeapon) {
			LevelManager.SetFact(Fact.WeaponFounded, true, false);
			SceneManager.vikingControl.Smile();
		}
	}

	private void LogEvents(Item item)
	{
		var eventName = CustomEventName.ItemPick.GetStringValue();
		var data = new Dictionary<string, object>();
		data.Add("Item type:", item.Name);
		DRADEROAnalytics.LogEvent (eventName, data);
	}

	/// <summary>
	/// Drops the whole stack, removing the type's key from the session rather than lowering its
	/// count.
	/// </summary>
	public void Remove(Item item, bool animate = true) {
		Singleton<LevelManager>.Instance.Change(session => {
			session.Items.Remove(item.itemType.name);
		});

		var itemIndex = items.IndexOf(item);
		if(selectedItem == item) {
			Deselect();
		}

		items.Remove(item);
		InterruptLinkedAnimations(item);
		DestroyIcon(item);

		// Copies still flying toward this stack lose their target slot, so their animations are
		// stopped and their icons pooled.
		pickingDuplicateItems.ForEach(x => {
			if(x.parent == item) {
				InterruptLinkedAnimations(x);
				DestroyIcon(x);
			}
		});

		pickingDuplicateItems = pickingDuplicateItems.Where(x => x.parent != item).ToList();

		if(animate) {
			RunRealignIconsAnimation();
		}
	}

	public GameObject CreateIcon(Item item, Item fakeFrom = null) {
		var icon = PoolManager.GetGameObject("UI/SampleItem");

		icon.name = item.itemType.name.ToString();
		// Pooled icons keep listeners from earlier use, so they are cleared before the new click
		// handler is added.
		icon.GetComponent<Button>().onClick.RemoveAllListeners();
		icon.transform.SetParent(inventoryPanel.transform, false);
		icon.transform.Find("ItemIcon").GetComponent<Image>().sprite = item.itemType.icon;
		icon.transform.localScale = SMALL_ICON_SCALE;
		item.icon = icon;

		item.onClick = () => {
			var viking = SceneManager.viking;

			// The item dialogue opens only when the viking is not locked, the companion is active
			// and following, partial pause is off, and the viking is not riding a moving platform.
			if(!SceneManager.vikingControl.IsLocked && SceneManager.ragnar.following && SceneManager.ragnar.gameObject.activeSelf && !TimeManager.partialPause.On && viking.GetComponent<VikingMovingMode>().MovingMode() != CharacterMovingMode.MovingPlatform) {
				var itemDialogue = item.itemType.itemDialogue;
				SceneManager.Dialogs.script.many(itemDialogue);
			}
		};
		icon.GetComponent<Button>().onClick.AddListener(item.onClick);

		SetCounter(item);

		return icon;
	}

	private void SetCounter(Item item) {
		// The counter is shown only for stacks of two or more, and its text is written only in
		// that case.
		item.icon.transform.Find("ItemCounter").gameObject.SetActive(item.amount > 1);
		if(item.amount > 1) {
			item.icon.GetComponentInChildren<Text>().text = item.amount.ToString();
		}
	}

	private void DestroyIcon(Item item) {
		PoolManager.ReturnGameObject(item.icon);
	}

	private void TransmuteToIcon(Item item, Item fakeFrom = null) {
		item.PlayPickSoundAtPoint(transform.position);
		var icon = CreateIcon(item, fakeFrom);
		if(item.itemOnField != null) {
			item.itemOnField.Hide();
		}
		// World position puts the icon over the viking; the local z is then set to 20 with x and y
		// kept.
		icon.transform.position = SceneManager.viking.transform.position;
		icon.transform.localPosition = icon.transform.localPosition.xy().withZ(20f);
	}

	private void RunRealignIconsAnimation(Item newItem = null) {			
		for (int i = 0; i < items.Count; i++) {
			var item = items[i];
			var iconPosition = IconPosition(i);
			RealignItemIcon(item, newItem, iconPosition);
		}

		// Each copy still in flight heads for its parent's current slot, so it follows the stack
		// if the slots shift.
		pickingDuplicateItems.ForEach(item => {
			var iconPosition = IconPosition(items.IndexOf(item.parent));
			RealignItemIcon(item, newItem, iconPosition, duplicated: true);
		});
	}

	private BasicAnimation Link(BasicAnimation animation, Item item) {
		item.animations.Add(animation);
		return animation;
	}

	private void InterruptLinkedAnimations(Item item) {
		item.animations.ForEach(a => {
			a.Interrupt();
		});
		item.animations.Clear();
	}

	private void RealignItemIcon(Item item, Item newItem, Vector3 iconPosition, bool duplicated = false) {
		// The place animation is created here but only run after the center phase; meanwhile it is
		// stored on the item, so later realigns take the middle branch and retarget it.
		if(item == newItem) {
			item.placeAnimation = new MoveAnimation(item.icon.transform, iconPosition, placingTime);
			Link(item.placeAnimation, item);
			item.placeAnimation.WaitFinished().Then(() => item.placeAnimation = null);

			Promise.All(
				Link(new MoveAnimation(item.icon.transform, CenterPosition(), toCenterTime), item).Run(), 
				Link(new ResizeAnimation(item.icon.transform, BIGGER_ICON_SCALE, toCenterTime), item).Run()
			).Then(() => {
				return TimeManager.Wait(inCenterTime);
			}).Then(() => {
				return Promise.All(
					item.placeAnimation.Run(),
					Link(new ResizeAnimation(item.icon.transform, SMALL_ICON_SCALE, placingTime), item).Run()
				);
			}).Then(() => {
				// Once placed, a copy's icon merges visually with its stack's icon and is returned
				// to the pool.
				if(item.IsFake()) {
					InterruptLinkedAnimations(item);
					DestroyIcon(item);
					pickingDuplicateItems.Remove(item);
				}
			})
			.Done();
		} else if(item.placeAnimation != null) {
			// An icon already moving gets a new destination instead of a second animation.
			item.placeAnimation.ChangeTarget(iconPosition);
		} else {
			item.placeAnimation = new MoveAnimation(item.icon.transform, iconPosition, placingTime);
			Link(item.placeAnimation, item);
			item.placeAnimation.WaitFinished().Then(() => item.placeAnimation = null);
			item.placeAnimation.Run();
		}
	}

	private Vector3 IconPosition(int index) {
		// Slots run leftward from the panel origin: with 3 items and iconSize 100, index 0 is at x
		// = -250, index 1 at -150, index 2 at -50, all at y = -50.
		return new Vector3((index - (items.Count - 0.5f) / 1) * iconSize, -0.5f * iconSize);
	}

	public void RealignIconsInstantly() {
		for (int i = 0; i < items.Count; i++) {
			items[i].icon.transform.localPosition = IconPosition(i);
		}
	}

	private void Select(Item item, bool rightHand = true) {
		selectedItem = item;
		// The hand comes from the caller; ChangeSelectedItem passes the item type's isInRightHand.
		selectedItem.MoveToHand(rightHand ? itemHandle : itemLeftHandle);

		Singleton<LevelManager>.Instance.Change(x => {
			// For an item not in the list, IndexOf gives -1, which saves as no selection.
			x.SelectedItemIndex = items.IndexOf(item);
		});

		if(onSelected != null) {
			onSelected(item);
		}

		Debug.Log("Selected: " + item.itemType.name);
	}

	/// <summary>
	/// Each name gets a fresh Item attached to the hand its type names, with its in-hand object
	/// turned on or off; the animator is then rebound so it sees these objects.
	/// </summary>
	public void HandleAnimationItems(bool enabled, params ItemName[] selectableItems) {
		Item item;
		for (int i = 0; i < selectableItems.Length; i++) {
			item = new Item(selectableItems[i]);
			animationItems.Add(item);
			item.MoveToHand(item.itemType.isInRightHand ? itemHandle : itemLeftHandle);
			item.itemInHand.gameObject.SetActive(enabled);
		}
		itemCarrierAnimator.Rebind();
		SceneManager.vikingControl.SubscribeToAnimator();
	}

	public void DeselectAnimationItems() {
		for (int i = 0; i < animationItems.Count; i++) {
			animationItems[i].RemoveFromHand(null);
		}
		animationItems.Clear();
	}

	public void SelectAnyWeapon() {
		// A selected weapon is kept; otherwise the first weapon in list order is equipped.
		if (SceneManager.inventory.IsSelected(x => x.isWeapon)) {
			return;
		}
		for (int i = 0; i < items.Count; i++) {
			if (items[i].itemType.isWeapon) {
				ChangeSelectedItem(items[i]);
				return;
			}
		}
	}

	public void Deselect() {
		if(selectedItem != null) {
			Singleton<LevelManager>.Instance.Change(x => {
				x.SelectedItemIndex = -1;
			});

			// The hand is chosen from the item type so it matches the one Select used.
			var hand = selectedItem.itemType.isInRightHand ? itemHandle : itemLeftHandle;
			selectedItem.RemoveFromHand(hand);

			selectedItem = null;
		}
	}

	/// <summary>
	/// With fromInventory false the item is created outside the list, so it has no icon and its
	/// saved index is -1.
	/// </summary>
	public Item SelectItem(ItemName itemName, bool fromInventory = true) {
		Item item = null;
		if(fromInventory) {
		    item = items.FirstOrDefault(x => x.itemType.name == itemName);
		} else {
			item = new Item(itemName);
		}

		if(item != null) {
			// The item is returned even when ChangeSelectedItem leaves it unselected because its
			// type has no hand strategy.
			ChangeSelectedItem(item);
			return item;
		}

		return null;
	}

	private void ChangeSelectedItem(Item item) {
		if(selectedItem != null) {
			Deselect();
		}			

		// Any earlier selection is already cleared, so a null item or one without a hand strategy
		// leaves nothing selected.
		if(item != null && item.itemType.handStrategy != null) {
			Select(item, item.itemType.isInRightHand);
		}
	}

	public void UseItem(Item item) {
		// The item is spent and onUsed raised only if Use reports success; onTriedToUse is raised
		// in both cases, after onUsed.
		var used = item.Use(transform.position.xy());
		if(used) {
			if(item.itemType.spendable) {
				Spend(item);
			}

			if(onUsed != null) {
				onUsed(item);
			}
		} 

		if(onTriedToUse != null) {
			onTriedToUse(item);
		}
	}

	public void UseItem(ItemName itemName) {
		var item = items.FirstOrDefault(x => x.itemType.name == itemName);
		if(item != null) {
			UseItem(item);
		}
	}

	public void Spend(Item item, bool animate = true) {
		// With one left, the stack and its session key are removed entirely, which also deselects
		// it if selected.
		if(item.amount > 1) {
			item.amount--;
			Singleton<LevelManager>.Instance.Change(session => {
				session.Items[item.itemType.name]--;
			});
			SetCounter(item);
		} else {
			Remove(item, animate);
		}
	}
	
	public void Spend(ItemName itemName, bool animate = true) {
		for(int i = 0; i < items.Count; i++) {
			if(items[i].itemType.name == itemName) {
				Spend(items[i], animate);
				return;
			}
		}
	}

	/// <summary>
	/// Names are checked in argument order, so the first held one wins; ItemName.None when none is
	/// held.
	/// </summary>
	public ItemName FindAny(params ItemName[] itms) {
		for (int i = 0; i < itms.Length; i++) {
			if(Contains(itms[i])) {
				return itms[i];
			}
		}
		return ItemName.None;
	}

	/// <summary>
	/// Spends one unit of the first name in the arguments that the inventory holds.
	/// </summary>
	public void SpendAny(params ItemName[] items) {
		Spend(FindAny(items));
	}
}
