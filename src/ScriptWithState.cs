/// <summary>
/// Base that holds a typed state, returns it on save and replaces it with the loaded object, which
/// becomes null if not a T.
/// </summary>
public class ScriptWithState<T> : DieWithGloryScript where T : ScriptState,new(){
	public T state = new T();
    protected override void LoadFromState(ScriptState scriptState) {
        //new State(...)はしていけない!!
        state = scriptState as T;
    }

    public override ScriptState SaveToState(){
        return (ScriptState)state;
    }
}
