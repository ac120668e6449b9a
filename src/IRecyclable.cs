/// <summary>
/// Kill retires an object so that Get may later hand it out again.
/// </summary>
public interface IRecyclable
{
	void Kill();
}
