/// <summary>
/// An empty token that StartRun hands to each neuron's OnStartRun.
/// </summary>
public sealed class Run
{
}
