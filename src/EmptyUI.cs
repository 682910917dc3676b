/*
 * Adds nothing to UIMaster: every behaviour is inherited unchanged.
 */
using UnityEngine;

public class EmptyUI : UIMaster {
}
