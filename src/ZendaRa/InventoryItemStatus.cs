/*
 * Five item states; IN_INVENTORY is 0, so it is the default.
 */
namespace ZendaRa
{
	public enum InventoryItemStatus
	{
		IN_INVENTORY,
		OUT_INVENTORY,
		IN_TARGET_GROUP,
		OUT_TARGET_GROUP,
		DISABLE
	}
}
