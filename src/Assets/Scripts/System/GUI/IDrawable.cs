/// <summary>Something GUIControl draws each OnGUI while it is enabled.</summary>
public interface IDrawable
{
	bool drawEnabled { get; set; }
	void Draw();
}
