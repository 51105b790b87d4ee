/*
 * Holds shared timing values as static readonly floats, so scripts read one value for each fade,
 * scale, move and scene-switch step; being readonly fields, not constants, they are read at run
 * time instead of being copied into calling code.
 */
using UnityEngine;

public static class ConstantValues
{
    public static readonly float FADEINTIME         = .2f;
    public static readonly float SCALEINTIME        = .3f;
    public static readonly float MOVEINTIME         = .3f;
    public static readonly float FADEOUTTIME        = .3f;
    public static readonly float SCALEOUTTIME       = .3f;

    public static readonly float PRIMARYSTATVARIATIONTIME = .5f;

    public static readonly float DEPLOYCARDSPEED        = .5f;
    public static readonly float DISSOLVECARDTIME       = .6f;
    public static readonly float MARKEREFFECTTIME       = .8f;
    /// <summary>
    /// Fade-out (.8) is longer than fade-in (.5); the black-panel pair below uses the same two
    /// values.
    /// </summary>
    public static readonly float FADE_IN_SWITCH_SCENE   = .5f;
    public static readonly float FADE_OUT_SWITCH_SCENE  = .8f;
    public static readonly float FLOATINGTIME           = 2.5f;
    public static readonly float FADEINBLACKPANEL       = .5f;
    public static readonly float FADEOUTBLACKPANEL      = .8f;
}
