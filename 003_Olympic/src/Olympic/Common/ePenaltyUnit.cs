/*
 * Enumerates the kinds of penalty extent: None, Permanent or Duration.
 */
using UnityEngine;
 
namespace Olympic.Common
{   
    //Definitions

    public enum ePenaltyUnit{
        None,
        Permanent,
        Duration,
    };
}
