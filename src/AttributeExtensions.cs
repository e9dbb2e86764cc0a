/*
 * Declares two attributes: PrefabAttribute gives a class a name and a persistence flag, and
 * StringValueAttribute carries one string that only subclasses can reset.
 */
using System; 

[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class PrefabAttribute : Attribute
{
	public readonly string Name;
	public readonly bool Persistent;
	
	public PrefabAttribute(string name, bool persistent):base()
	{
		this.Name = name;
		this.Persistent = persistent;
	}
	
	/// <summary>
	/// Persistent is false when only a name is given.
	/// </summary>
	public PrefabAttribute(string name):base()
	{
		this.Name = name;
		this.Persistent = false;
	}
}

public class StringValueAttribute : Attribute {

	public StringValueAttribute(string value) {
		this.StringValue = value;
	}

	public string StringValue {
		get ; protected set ;
	}
}
