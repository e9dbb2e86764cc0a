/// <summary>
/// Identifies input sources with explicit consecutive values 0–4, one per source name.
/// </summary>
public enum InputSourcesName
{
    KeyboardInput                   = 00,
    LongSwipeInput                  = 01,
    VirtualButtonsInput             = 02,
    PointAndClickInput              = 03,
    SampleInputSource               = 04
}
