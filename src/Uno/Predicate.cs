/*
 * A delegate that tests a pair of values, a and b.
 */
namespace Uno
{
    public delegate bool Predicate<T1, T2>(T1 a, T2 b);
}
