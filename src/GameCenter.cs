/*
 * Declares a GameMaster subclass that adds no members of its own.
 */
using UnityEngine;

public class GameCenter : GameMaster
{
}
