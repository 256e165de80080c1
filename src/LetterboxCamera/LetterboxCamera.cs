/*
 * Declares three enums in the LetterboxCamera namespace: feed kinds, UV mapping modes and rotation
 * axes.
 */
using UnityEngine;

namespace LetterboxCamera
{
    public enum Feed { Meat, Fruit };

    public enum UVMappingMode
    {
        STRETCH_MATCH,
        TILING
    };
    public enum rotAxis { xAxis, yAxis, zAxis };
}
