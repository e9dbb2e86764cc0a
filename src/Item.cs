/*
 * Runtime inventory item built from an ItemType looked up by name. Use, hand placement and sounds
 * all delegate to that type. Each new Item takes the next number from a static counter. Equality
 * and hashing go by item name only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using JetBrains.Annotations;

[Serializable]
public class Item
{
    public static int lastId = 0;

    public int id;
    public int amount = 1;
    // Gets initialized in constructor - type is predetermined
    public ItemType itemType;
    public GameObject icon;
    public MoveAnimation placeAnimation;
    // Gets initialized in ItemInitScript
    public ItemInitScript itemOnField;
    public GameObject itemInHand;
    public List<BasicAnimation> animations = new List<BasicAnimation>();
    public UnityAction onClick = null;
    /// <summary>
    /// A non-null parent marks the item as fake; IsFake checks nothing else.
    /// </summary>
    public Item parent = null;

    public Item(ItemName itemTypeName)
    {
        // Ids come from a static counter shared by all items, so the first three items built get
        // ids 0, 1 and 2.
        id = lastId;
        ++lastId;

        itemType = ItemType.getByName(itemTypeName);
    }

    public ItemName Name { get { return itemType.name; } }

    public bool IsFake()
    {
        return parent != null;
    }

    public override string ToString()
    {
        return string.Format("[Item] {0}", itemType.name);
    }

    public bool Use(Vector2 point)
    {
        return itemType.use(point, this);
    }

    public void MoveToHand(GameObject itemHandle)
    {
        itemType.handStrategy.MoveToHand(this, itemHandle);
    }

    public void RemoveFromHand(GameObject itemHandle)
    {
        itemType.handStrategy.RemoveFromHand(this, itemHandle);
    }

    public void PlayUseSoundAtPoint(Vector3 point)
    {
        // No sound is played when the item type has an empty itemSounds list.
        if (itemType.itemSounds.Count > 0)
        {
            SceneManager.vikingSound.PlayRandomFromList(itemType.itemSounds, null, 1f);
        }
    }

    public void PlayPickSoundAtPoint(Vector3 point)
    {
        SceneManager.vikingSound.PlayItemPickSound();
    }

    public void PlaySelectSoundAtPoint(Vector3 point)
    {
        SceneManager.vikingSound.PlayItemSelectSound();
    }

    public override bool Equals(object obj)
    {
        Item item = obj as Item;
        if (item != null)
        {
            // Only the names are compared, so two items with different ids and amounts are equal
            // if they share an ItemName.
            return item.Name == Name;
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Hashing by Name keeps GetHashCode consistent with the name-only Equals.
        return Name.GetHashCode();
    }
}
