// Stand-in for the Unity engine: Canvas, the root of a uGUI screen; disabling it hides what is under it.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public Canvas() { }
	}
}
