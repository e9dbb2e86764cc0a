/// <summary>
/// Step surface kinds at 100, 200 and 300 with matching texts; None has no text.
/// </summary>
public enum StepSurfaceType
{
    None = 0,
    [StringValue("Snow")]
    Snow = 100,
    [StringValue("Stone")]
    Stone = 200,
    [StringValue("Wood")]
    Wood = 300,
}
