/*
 * Scene singleton carrying the level's LevelType, set on the object.
 */
using UnityEngine;
using Rooster;

public class LevelManager : Singleton<LevelManager>
{
    public LevelType levelType;
}
