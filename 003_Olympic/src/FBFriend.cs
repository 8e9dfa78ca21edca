/*
 * Value type holding one Facebook friend's nickname, id, image link, locale, install flag.
 */
using UnityEngine;

public struct FBFriend
{
    public string nickname { get; set; }
    public string userid { get; set; }
    public string profileImageUrl { get; set; }
    public string locale { get; set; }
    public bool isAppInstalled { get; set; }
}
