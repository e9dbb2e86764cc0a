/*
 * A mode that is on while at least one object holds it via SetOnBy, or while any OnIf condition
 * returns true.
 */
using System.Collections.Generic;
using System.Linq;

public class Mode {
	HashSet<object> reasons = new HashSet<object>();

	List<System.Func<bool>> onConditions = new List<System.Func<bool>>();

	public Mode() {} //必要

	public void ResetMode() {
		reasons.Clear();
	}

	/// <summary>
	/// Reasons form a set, so repeated SetOnBy calls from one object are undone by a single
	/// SetOffBy.
	/// </summary>
	public void SetOnBy(object obj) {
		reasons.Add(obj);
	}

	public void SetOffBy(object obj) {
		reasons.Remove(obj);
	}

	public void OnIf(System.Func<bool> condition) {
		onConditions.Add(condition);
	}


	// このModeがOnかどうかを判定します。
	// OnIf等で指定されている条件に一つでも当てはまっていればOnと判定されます。
	// condition.Invokeでtrueが返ってくる条件をonConditionsに登録しておくのが一般的な使い方になります。

	public bool On { get {return reasons.Count>0||onConditions.Any(condition=>condition());} }


}
