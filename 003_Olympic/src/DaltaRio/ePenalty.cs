using System;

namespace DaltaRio
{
    ///////////////////////////////
    // 15. Penalty Type (0:None 1:CS 2:Illegal )
    ///////////////////////////////
    public enum ePenalty
    {
        /// <summary>
        /// None is 0, CS is 1 and Illegal is 2, as the header lists.
        /// </summary>
        None,
        CS,
        Illegal,
    }
}
