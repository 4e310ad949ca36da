/*
 * Separates Exception from Disconnect; Exception is 0, the default value.
 */
using System;

namespace ZendaRa
{
	public enum DisType
	{
		Exception,
		Disconnect
	}
}
