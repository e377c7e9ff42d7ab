/// <summary>
/// Numbers three reward days starting from 1; no member is zero, so default(rewardState) matches
/// none of them.
/// </summary>
internal enum rewardState
{
    day1 = 1,
    day2 = 2,
    day3 = 3,
}
