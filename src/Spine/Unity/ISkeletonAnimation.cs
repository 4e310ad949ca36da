/*
 * Animated-skeleton contract: three bone-update events, LateUpdate and a read-only Skeleton.
 */
namespace Spine.Unity
{
	public interface ISkeletonAnimation
	{
		event UpdateBonesDelegate UpdateLocal;

		event UpdateBonesDelegate UpdateWorld;

		event UpdateBonesDelegate UpdateComplete;

		void LateUpdate();

		Skeleton Skeleton
		{
			get;
		}
	}
}
