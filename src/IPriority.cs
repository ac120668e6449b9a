/// <summary>
/// The sort key of PriorityChain; lower values go first.
/// </summary>
public interface IPriority
{
	int GetPriority();
}
