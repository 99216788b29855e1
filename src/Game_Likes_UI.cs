/*
 * Holds the likes display and balloon objects for other scripts to reach through the singleton.
 */
using UnityEngine;

public class Game_Likes_UI : Singleton<Game_Likes_UI>
{
    public GameObject LikesDisplay;
    public GameObject Ballon;
}
