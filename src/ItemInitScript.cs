/*
 * World pickup for one item. It is shown while the level session holds no fact under its id and
 * hidden once such a fact exists. Start fills in a default id and builds the Item. Picking it adds
 * the Item to the inventory and records "Picked" under the id, so a later Refresh (for example
 * through LoadFromState) hides it.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class ItemInitScript : ActivatableObject
{
    public ItemName itemTypeName;
    public Item item;
    public GameObject itemHandler;

    #region State

    private bool PickingFactFound()
    {
        // Any fact stored under this id counts as picked, whatever its value.
        return Singleton<LevelManager>
            .Instance.levelSession.Facts.ContainsKey(id);
    }

    #endregion State

    public bool OnField()
    {
        return !PickingFactFound();
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        Refresh();
    }

    public void Refresh()
    {
        if (OnField())
        {
            // Refresh keeps an existing Item and only builds one when none exists, while Start
            // always builds a new one.
            if (item == null)
            {
                item = new Item(itemTypeName);
                item.itemOnField = this;
            }
            Show();
        }
        else
        {
            Hide();
        }
    }

    public override void Start()
    {
        base.Start();
        if (itemTypeName == ItemName.None)
        {
            Debug.LogError("No itemTypeName for " + transform.Path());
        }

        // A default id is replaced with the item name plus the world position, so pickups of the
        // same type at different spots get distinct fact keys.
        if (id == "default")
        {
            id = "" + itemTypeName.GetStringValue() + " at " + gameObject.transform.position;
        }

        if (OnField())
        {
            item = new Item(itemTypeName);
            item.itemOnField = this;
            Show();
        }
        else
        {
            Hide();
        }
    }

    protected override ActivationResult ActivateInternal()
    {
        SceneManager.inventory.Pick(item, true);
        Singleton<LevelManager>.Instance.Change(delegate (LevelSession x)
        {
            // Writing the fact through Change makes OnField false from now on, so Ready also
            // becomes false.
            x.Facts[this.id] = "Picked";
        });
        return ActivationResult.Successful;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public override bool Ready()
    {
        return OnField();
    }
}
