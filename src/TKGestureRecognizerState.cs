/// <summary>
/// Gesture recognizer states, numbered 0 to 4 from Possible to Recognized.
/// </summary>
public enum TKGestureRecognizerState
{
    Possible,
    Began,
    FailedOrEnded,
    RecognizedAndStillRecognizing,
    Recognized
}
