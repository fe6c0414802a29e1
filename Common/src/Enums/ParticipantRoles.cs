/*
 * Role bit flags, combinable with bitwise OR; Undefined means no bits.
 */
using System;

namespace Common.Enums
{
    [Flags()]
    public enum ParticipantRoles : int
    {
        Undefined = 0,
        MDTR = 1,
        PCPT = 2,
        HOST = 4
    };
}
