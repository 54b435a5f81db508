/*
 * Glow states from hidden to high, plus a disappearing state.
 */
using UnityEngine;

public enum e_GlowTransformState{
    Hide,
    Middle,
    High,
    Disapear
}
