/*
 * Pairs a fact name with the fact names it depends on, copying the params array into a new list.
 */
using System.Collections.Generic;

public class QuestModel {
    public string fact;
    public List<string> dependencies;

    public QuestModel(string fact, params string[] dependencies) {
        this.fact = fact;
        this.dependencies = new List<string>(dependencies);
    }
}
