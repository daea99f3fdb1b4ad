namespace NsMap
{
	/// <summary>Something the player can interact with (Player.interactEvent reports it).</summary>
	public interface IInteractable
	{
	}
}
