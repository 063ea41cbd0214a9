/*
 * Marks which side something belongs to, as combinable bit flags.
 */
using System;

namespace Full_Spectrum_Defence
{
    [Flags]
    enum Faction
    {
        None = 0,
        Player = 1,
        Invader = 2
    }
}
