/*
 * Plain value type tying a scene transform to a player ID and a board place.
 */
using UnityEngine;

public struct AnchorTokenStruct {
    public Transform anchorTransform;
    public int PlayerID;
    public e_BoardPlace boardPlace;
}
