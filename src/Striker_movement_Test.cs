using UnityEngine;

/// <summary>The tutorial's striker: how many shots it has taken at the piece still on the board.</summary>
public class Striker_movement_Test : MonoBehaviour
{
    public int count;
}
