/*
 * An empty GameMaster subclass that adds nothing to the inherited members.
 */
using UnityEngine;

public class IAd: GameMaster
{
}
