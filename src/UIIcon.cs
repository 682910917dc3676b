/*
 * Holds a set of renderers for an icon, with no behaviour of its own.
 */
using UnityEngine;

public class UIIcon : GameMaster
{
	public Renderer[] renderers;
}
