/// <summary>
/// DropPackageData column 1.
/// </summary>
public enum GameCashType
{
    None
}
