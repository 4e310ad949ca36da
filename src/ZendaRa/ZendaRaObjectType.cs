namespace ZendaRa
{
	/// <summary>
	/// Return type of ZendaRaObject.ObjectType.
	/// </summary>
	public enum ZendaRaObjectType
	{
		None
	}
}
