namespace Logic
{
	/// <summary>
	/// An action that resolves once what it checks is true.
	/// </summary>
	public abstract class LogicCondition : LogicAction
	{
	}
}
