/*
 * A UIMaster subclass with no members of its own, so it only uses what UIMaster provides.
 */
using UnityEngine;

public class RateUI : UIMaster {
}
