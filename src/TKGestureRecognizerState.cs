/// <summary>
/// Gesture recognizer states 0–4, from Possible through Recognized.
/// </summary>
public enum TKGestureRecognizerState
{
    Possible = 0,
    Began = 1,
    FailedOrEnded = 2,
    RecognizedAndStillRecognizing = 3,
    Recognized = 4
}
