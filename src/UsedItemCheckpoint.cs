/*
 * Records a LevelManager checkpoint each time the inventory reports an item of itemType as used.
 */
using UnityEngine;
using UnityEngine.UI;

public class UsedItemCheckpoint : MonoBehaviour
{
    public ItemName itemType;
    void Start()
    {
        SceneManager.inventory.onUsed += (obj) =>
        {
            if (obj.Name == itemType)
            {
                LevelManager.Instance.OnCheckPoint("Item used: " + itemType);
            }
        };
    }

}
