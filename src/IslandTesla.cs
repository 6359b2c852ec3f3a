/// <summary>
/// An island that is safe once it has been tapped.
/// </summary>
public class IslandTesla : Island
{
	private bool tapped;

	public bool IsSafe()
	{
		return tapped;
	}

	private void OnMouseUpAsButton()
	{
		tapped = true;
	}
}
