/*
 * Bit flags for popup behavior; each option owns one bit, so options combine with |.
 */
using System;

[ Flags ]
public enum PopupAttribute
{
    None                = ( 0 ),

    Top                 = ( 1 << 0 ),
    Back                = ( 1 << 1 ),
    BackIn              = ( 1 << 2 ),
    BackOut             = ( 1 << 3 ),
    ImmediateIn         = ( 1 << 4 ),
    ImmediateOut        = ( 1 << 5 ),
    Reservation         = ( 1 << 6 ),

    NonBoxCollider      = ( 1 << 7 ),
    Black               = ( 1 << 8 ),

    /// <summary>
    /// 0x7FFFFFFF sets every bit but the sign bit, covering all nine options.
    /// </summary>
    All                 = ( int )0x7FFFFFFF
}
