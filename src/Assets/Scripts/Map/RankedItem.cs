/// <summary>A thing paired with the value it is ranked by.</summary>
public class RankedItem<TItem, TRank>
{
	public TItem item;
	public TRank rank;

	public RankedItem(TItem item, TRank rank)
	{
		this.item = item;
		this.rank = rank;
	}
}
