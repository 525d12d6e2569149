using UnityEngine;

/// <summary>
/// Client-side record of an object kept in step over the network, holding the last state received
/// and the values used to move toward it.
/// </summary>
public class NetworkGameObject
{
    //Game object for client
    public GameObject Obj;

    //Id connection of player do this object
    public int ConnectionId;
    /// <summary>
    /// Id identifies the object itself, while ConnectionId identifies the player it belongs to.
    /// </summary>
    public int Id;
    public int TypeNum;
    public Vector3 NewPos;
    public Quaternion NewRot;
    public string Name;

    public Animation Animate;

    /// <summary>
    /// Starts as an empty string instead of null, so string comparisons work before the first
    /// update.
    /// </summary>
    public string Animation = string.Empty;
    public Vector3 Dirrection = new Vector3(0,0,0);
    public float Speed;
   
    /// <summary>
    /// A separate correction target and speed, held apart from NewPos and Speed.
    /// </summary>
    public Vector3 NewCorrectPos;

    public float CorrectSpeed;
    

    
}
