/*
 * Exposes a component's AnimationState through one read-only property.
 */
namespace Spine.Unity
{
	public interface IAnimationStateComponent
	{
		AnimationState AnimationState
		{
			get;
		}
	}
}
