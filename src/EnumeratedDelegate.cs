using System;

/// <summary>
/// One delegate per member of TEnum, in the enum's order. SetFunctionByName picks the delegate of the
/// member with that name, and CurrentFunction calls the picked one.
/// </summary>
[Serializable]
public class EnumeratedDelegate<TEnum, TDelegate> where TEnum : struct where TDelegate : class
{
	public TDelegate[] functions;
	public TEnum current;

	public EnumeratedDelegate(TDelegate[] functions)
	{
		this.functions = functions;
	}

	public void SetFunctionByName(string name)
	{
		current = (TEnum)Enum.Parse(typeof(TEnum), name);
	}

	public void CurrentFunction()
	{
		var f = functions[Array.IndexOf(Enum.GetValues(typeof(TEnum)), current)] as Delegate;
		if (f != null) f.DynamicInvoke();
	}
}
