/*
 * Three counter kinds whose values follow declaration order: Score 0, Crystals 1, Xp 2.
 */
namespace LANRIDOR
{
    public enum CounterType
    {
        Score,
        Crystals,
        Xp
    }
}
