/*
 * Player modes numbered implicitly: Default 0, Watch 1, Game 2.
 */
using UnityEngine;

public enum enPlayerMode
{
    enPlayerMode_Default = 0,
    enPlayerMode_Watch,
    enPlayerMode_Game,
}
