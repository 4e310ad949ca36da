/*
 * Exposes a read-only SkeletonDataAsset and Skeleton to implementing components.
 */
namespace Spine.Unity
{
	public interface ISkeletonComponent
	{
		SkeletonDataAsset SkeletonDataAsset
		{
			get;
		}

		Skeleton Skeleton
		{
			get;
		}
	}
}
