/// <summary>
/// Names fifty Ragnar dialogue lines plus None, and each member's value matches the number in its
/// StringValue text, so RagnarDialogue17 is 17 and carries "ragnarRandom17". Values 1–50 have no
/// gaps, so any integer from 1 to 50 cast to this enum lands on a defined member. Casting 0 gives
/// None, while 51 or higher gives a value that C# still accepts but that matches no member.
/// </summary>
public enum RagnarDialogue
{
    /// <summary>
    /// None (0) is also the value of any field of this type that was never assigned.
    /// </summary>
    [StringValue("None")]
    None            = 00,
    /// <summary>
    /// The first real line is 1, so a pick from the range 1–50 never yields None.
    /// </summary>
    [StringValue("ragnarRandom1")]
    RagnarDialogue1 = 01,
    [StringValue("ragnarRandom2")]
    RagnarDialogue2 = 02,
    [StringValue("ragnarRandom3")]
    RagnarDialogue3 = 03,
    [StringValue("ragnarRandom4")]
    RagnarDialogue4 = 04,
    [StringValue("ragnarRandom5")]
    RagnarDialogue5 = 05,
    [StringValue("ragnarRandom6")]
    RagnarDialogue6 = 06,
    [StringValue("ragnarRandom7")]
    RagnarDialogue7 = 07,
    [StringValue("ragnarRandom8")]
    RagnarDialogue8 = 08,
    [StringValue("ragnarRandom9")]
    RagnarDialogue9 = 09,
    /// <summary>
    /// Two-digit members keep the same pattern: RagnarDialogue10 is 10 and carries
    /// "ragnarRandom10".
    /// </summary>
    [StringValue("ragnarRandom10")]
    RagnarDialogue10 = 10,
    [StringValue("ragnarRandom11")]
    RagnarDialogue11 = 11,
    [StringValue("ragnarRandom12")]
    RagnarDialogue12 = 12,
    [StringValue("ragnarRandom13")]
    RagnarDialogue13 = 13,
    [StringValue("ragnarRandom14")]
    RagnarDialogue14 = 14,
    [StringValue("ragnarRandom15")]
    RagnarDialogue15 = 15,
    [StringValue("ragnarRandom16")]
    RagnarDialogue16 = 16,
    [StringValue("ragnarRandom17")]
    RagnarDialogue17 = 17,
    [StringValue("ragnarRandom18")]
    RagnarDialogue18 = 18,
    [StringValue("ragnarRandom19")]
    RagnarDialogue19 = 19,
    [StringValue("ragnarRandom20")]
    RagnarDialogue20 = 20,
    [StringValue("ragnarRandom21")]
    RagnarDialogue21 = 21,
    [StringValue("ragnarRandom22")]
    RagnarDialogue22 = 22,
    [StringValue("ragnarRandom23")]
    RagnarDialogue23 = 23,
    [StringValue("ragnarRandom24")]
    RagnarDialogue24 = 24,
    [StringValue("ragnarRandom25")]
    RagnarDialogue25 = 25,
    [StringValue("ragnarRandom26")]
    RagnarDialogue26 = 26,
    [StringValue("ragnarRandom27")]
    RagnarDialogue27 = 27,
    [StringValue("ragnarRandom28")]
    RagnarDialogue28 = 28,
    [StringValue("ragnarRandom29")]
    RagnarDialogue29 = 29,
    [StringValue("ragnarRandom30")]
    RagnarDialogue30 = 30,
    [StringValue("ragnarRandom31")]
    RagnarDialogue31 = 31,
    [StringValue("ragnarRandom32")]
    RagnarDialogue32 = 32,
    [StringValue("ragnarRandom33")]
    RagnarDialogue33 = 33,
    [StringValue("ragnarRandom34")]
    RagnarDialogue34 = 34,
    [StringValue("ragnarRandom35")]
    RagnarDialogue35 = 35,
    [StringValue("ragnarRandom36")]
    RagnarDialogue36 = 36,
    [StringValue("ragnarRandom37")]
    RagnarDialogue37 = 37,
    [StringValue("ragnarRandom38")]
    RagnarDialogue38 = 38,
    [StringValue("ragnarRandom39")]
    RagnarDialogue39 = 39,
    [StringValue("ragnarRandom40")]
    RagnarDialogue40 = 40,
    [StringValue("ragnarRandom41")]
    RagnarDialogue41 = 41,
    [StringValue("ragnarRandom42")]
    RagnarDialogue42 = 42,
    [StringValue("ragnarRandom43")]
    RagnarDialogue43 = 43,
    [StringValue("ragnarRandom44")]
    RagnarDialogue44 = 44,
    [StringValue("ragnarRandom45")]
    RagnarDialogue45 = 45,
    [StringValue("ragnarRandom46")]
    RagnarDialogue46 = 46,
    [StringValue("ragnarRandom47")]
    RagnarDialogue47 = 47,
    [StringValue("ragnarRandom48")]
    RagnarDialogue48 = 48,
    [StringValue("ragnarRandom49")]
    RagnarDialogue49 = 49,
    /// <summary>
    /// RagnarDialogue50 is the upper end of the range. A new line would take 51 with the text
    /// "ragnarRandom51", keeping the value, name and text numbers aligned.
    /// </summary>
    [StringValue("ragnarRandom50")]
    RagnarDialogue50 = 50
}
