/// <summary>A thing paired with the value it is ranked by.</summary>
public class bv<T1, T2>
{
	public T1 tp;
	public T2 pref;

	public bv(T1 tp, T2 pref)
	{
		this.tp = tp;
		this.pref = pref;
	}
}
