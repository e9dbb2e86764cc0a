/// <summary>
/// Names seven fish with consecutive values 0–6; StoryEventName repeats these names at 33–39.
/// </summary>
public enum FishName
{
    Swordfish = 0,
    IceShark = 1,
    LavaKarp = 2,
    GoldenFish = 3,
    PiranhaBot = 4,
    Stingray = 5,
    GiantTuna = 6
}
