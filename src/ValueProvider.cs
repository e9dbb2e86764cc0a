/*
 * Resolves a value from prioritized setters, caching the Value of the highest-priority active
 * setter until Invalidate marks the cache stale. Each provider starts with an active priority-0
 * default setter.
 */
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public abstract class ValueProvider<T> {
	public abstract T GetValue();
}

[System.Serializable]
public class PriorityValueProvider<T> : ValueProvider<T> {
	List<ValueSetter<T>> valueSetters = new List<ValueSetter<T>>();
	T currentValue;
	bool valid = true;

	public PriorityValueProvider(T defaultValue) {
		AddValueSetter(new ValueSetter<T>(0,true,defaultValue)); //ValueProviderの初期値はpriority=0として処理します
	}

	void Validate() {
		// Only active setters count, so the priority-0 default is outranked by any active setter
		// with higher priority.
		currentValue = valueSetters.Where(vs=>vs.Active).ToList().MaxBy(vs=>vs.Priority).Value;
		valid = true;
	}

	public override T GetValue() {
		if(!valid) {
			Validate();
		}
		return currentValue;
	}

	public void Invalidate() {
		valid = false;
	}

	public void AddValueSetter(ValueSetter<T> vs) {
		valueSetters.Add(vs);
		vs.Provider = this;
	}


}

//こういう風にすれば、継承可能クラスのジェネリックにもシリアライズが適用されます。
//今回の事例だとシリアライズを適用したいクラスがジェネリックをpublicで継承しているだけですが、
//これが例えば1つのジェネリックを継承するクラスが1つあり、さらにそれを複数のクラスから継承するものがあるようなクラス階層においても、
//きちんとシリアライズが行われてInspector上で表示されます。

[System.Serializable]
public class SomeGeneric<T> {
	public T field;
}

[System.Serializable]
public class SomeOtherClass : SomeGeneric<int> {
}
