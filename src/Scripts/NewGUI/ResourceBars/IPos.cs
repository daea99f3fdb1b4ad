/// <summary>Something with a position in the world.</summary>
public interface IPos
{
}
