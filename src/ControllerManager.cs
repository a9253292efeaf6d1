/*
 * Singleton giving scripts one scene-wide reference to the PlayerController set in the scene.
 */
using UnityEngine;
using Rooster;

public class ControllerManager : Singleton<ControllerManager>
{
    public PlayerController player;
}
