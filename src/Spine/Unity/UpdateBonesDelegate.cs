/*
 * Signature of ISkeletonAnimation's three update events, taking an ISkeletonAnimation argument.
 */
namespace Spine.Unity
{
	public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
}
