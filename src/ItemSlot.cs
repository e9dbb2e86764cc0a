/*
 * Shows the icon of the slot's item type when collected, and otherwise hides the icon image. This
 * is decided once in Start, so changing collected later has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{
    public ItemName itemName;
    public bool collected;

    GameObject itemIcon;

    // Use this for initialization
    void Start()
    {
        itemIcon = transform.Find("ItemIcon").gameObject;
        if (collected)
        {
            var item = new Item(itemName);
            itemIcon.GetComponent<Image>().sprite = item.itemType.icon;
        }
        else
        {
            itemIcon.GetComponent<Image>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
