/*
 * Flag enum of axes; the power-of-two values let combinations such as X | Z be stored in one
 * value.
 */
using System;

namespace Cameraman
{
    [Flags]
    public enum Axis
    {
        X = 1,
        Y = 2,
        Z = 4
    }
}
