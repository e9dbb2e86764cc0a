using System;

[Serializable]
public class FactCondition {
    public Fact fact;
    public bool mustBe;

    public bool satisfied() {
        // Fact.None counts as an unset setting and is rejected instead of looked up.
        if (fact == Fact.None) {
            throw new Exception("Fact is none!");
        }
        var status = LevelManager.ContainsFact(fact);
        return status == mustBe;
    }
}
