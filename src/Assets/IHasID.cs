/// <summary>An object that IDManager numbers, so that saved characters can name it.</summary>
public interface IHasID
{
	int ID { get; set; }
}
