// Plain stand-in for the game's room server, where two players meet for a ghost race: no network
// is reached. Joining always succeeds at once; leaving lets the room go.
using System;
using UnityEngine;

public class Room
{
    public static void Join(int maxPlayers, Action<Room> onJoined)
    {
        Debug.Log("Joined a room for " + maxPlayers + " players");
        onJoined(new Room());
    }

    public void Leave()
    {
        Debug.Log("Left the room");
    }
}
