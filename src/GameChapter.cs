/// <summary>
/// Chapter selectors 0–2, plus ALL_CHAPTERS set far apart at 1000.
/// </summary>
public enum GameChapter
{
    INTRO = 0,
    CHAPTER_ONE = 1,
    CHAPTER_TWO = 2,

    ALL_CHAPTERS = 1000
}
