/*
 * Gives DamageType values their enum name as a string.
 */
namespace ZendaRa.StrategyGameKit
{
    public static class DamageTypeExtension{
        public static string AsString(this DamageType type){
            return type.ToString ();
        }
    }
}
