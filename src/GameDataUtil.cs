using UnityEngine;

/// <summary>
/// Conversions from table data to fight values.
/// </summary>
public static class GameDataUtil
{
    /// <summary>
    /// Pairs an NPC row with the monster row named by its characterId.
    /// </summary>
    public static CharacterData NPCData2CharacterData(NPCData npcData)
    {
        CharacterData characterData = new CharacterData();
        characterData.npcData = npcData;
        characterData.monsterData = GameData.Instance.monsterDataDictionary[npcData.characterId];
        return characterData;
    }

    /// <summary>
    /// Depth scale: 1 at y = 0 and 5% larger per unit further down the field.
    /// </summary>
    public static float PositionToScale(float y)
    {
        return 1f - y * 0.05f;
    }

    /// <summary>
    /// Sets degree to the angle of the line from -> to.
    /// </summary>
    public static void ChangeDegreeAndRotation(Vector3 from, Vector3 to, ref ProjectileData projectileData)
    {
        projectileData.degree = Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Sets speed and degree of a throw that lands on to under gravity, flying flightTimeRate
    /// seconds per unit of distance. A throw to the left is stored negated, because the caller
    /// negates the launch velocity of a left-facing shooter.
    /// </summary>
    public static void ChangeSpeedAndDegree(Vector3 from, Vector3 to, ref ProjectileData projectileData, float flightTimeRate)
    {
        Vector2 delta = new Vector2(to.x - from.x, to.y - from.y);
        float time = delta.magnitude * flightTimeRate;
        Vector2 velocity = new Vector2(delta.x / time, delta.y / time - 0.5f * Physics2D.gravity.y * time);
        if (velocity.x < 0)
        {
            velocity = -velocity;
        }
        projectileData.speed = velocity.magnitude;
        projectileData.degree = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
    }

    public static Vector2 DegreeToDirection(float degree)
    {
        float radian = degree * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(radian), Mathf.Sin(radian));
    }
}
