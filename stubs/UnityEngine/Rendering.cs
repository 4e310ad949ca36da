// Stand-in for the namespace UnityEngine.Rendering, which src only names in a using; not the engine.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1 }
}
