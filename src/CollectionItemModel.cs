/*
 * Serializable holder of one readonly name, fixed by the constructor.
 */
using System;

[Serializable]
public class CollectionItemModel
{
    public readonly string name;
    public CollectionItemModel(string name)
    {
        this.name = name;
    }
}
