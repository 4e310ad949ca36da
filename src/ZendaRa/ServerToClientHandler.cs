/*
 * Handler signature taking one untyped object argument and returning nothing.
 */
namespace ZendaRa
{
	public delegate void ServerToClientHandler(object data);
}
