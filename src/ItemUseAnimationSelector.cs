using System;
using UnityEngine;

// Sets the integer parameter that the item-use transitions branch on. Variant i + 1 belongs to
// items[i]; an item not listed gets the common variant 0.
public class ItemUseAnimationSelector : StateMachineBehaviour
{
    public ItemName[] items = new ItemName[0];
    public string parameter = "ItemVariant";

    public void SelectItemAnimation(Animator animator, ItemName item)
    {
        animator.SetInteger(parameter, Array.IndexOf(items, item) + 1);
    }
}
