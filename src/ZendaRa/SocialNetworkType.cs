/*
 * Three social network choices; GooglePlay is 0, so it is default.
 */
namespace ZendaRa
{
	public enum SocialNetworkType
	{
		GooglePlay,
		GameCenter,
		FaceBook
	}
}
