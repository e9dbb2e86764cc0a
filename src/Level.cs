/// <summary>
/// Names screens and levels with explicit values. The StringValue text differs from the member
/// name: Tar carries "Level1", Giant carries "Level7" and Editor carries "SaveEditor", while None
/// has no text.
/// </summary>
public enum Level 
{
    None                    = 0,
    [StringValue("TitleScreen")]
    TitleScreen             = 1,
    [StringValue("Map")]
    Map                     = 10,
    [StringValue("SaveEditor")]
    Editor                  = 20,
    [StringValue("ItemsScreen")]
    ItemsScreen             = 40,
    [StringValue("Tavern")]
    Tavern                  = 50,
    [StringValue("Level1")]
    Tar                     = 100,
    [StringValue("Level2")]
    Lava                    = 200,
    [StringValue("Level3")]
    Mushrooms               = 300,
    [StringValue("Level4")]
    Jabberwocky             = 400,
    [StringValue("Level5")]
    FlyingShip              = 500,
    [StringValue("Level6")]
    Vampire                 = 600,
    [StringValue("Level7")]
    Giant                   = 700
}
