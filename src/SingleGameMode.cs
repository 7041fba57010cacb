/*
 * Chooses no single game mode, Pop or Run; None is the default.
 */
using UnityEngine;

public enum SingleGameMode
{
    None,
    Pop,
    Run,
}
