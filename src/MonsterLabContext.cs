/// <summary>
/// The lab's name for MonsterCompactContext: both open the one monster bag and merge screen (MonsterLabView).
/// </summary>
public class MonsterLabContext : MonsterCompactContext
{
}
