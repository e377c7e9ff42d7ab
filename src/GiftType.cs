using UnityEngine;

public enum GiftType
{
    coin = 101,
    /// <summary>
    /// move_out is 0, so a default GiftType is move_out, not coin, which is 101.
    /// </summary>
    move_out = 0,
    undo = 1,
    refresh = 2,
    /// <summary>
    /// The move-out prop under the name the three-days gift gives it.
    /// </summary>
    omoji = move_out,
}
