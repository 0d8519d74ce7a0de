using UnityEngine;

/// <summary>
/// An enemy car's turret, which turns toward the player as LookAt does, until the car dies.
/// </summary>
public class RotateTurret1 : LookAt
{
}
