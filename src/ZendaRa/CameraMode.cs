/*
 * Camera modes; None is 0, so an unset CameraMode reads as None.
 */
namespace ZendaRa
{
	public enum CameraMode
	{
		None,
		FollowTarget_Point,
		FollowTarget_Area,
		Shake,
		Zoom,
		ZoomScene,
		TweenToPoint
	}
}
