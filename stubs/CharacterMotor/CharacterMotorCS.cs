/*
 * Stand-in for Unity's standard-asset CharacterMotor (C# version), written from the game's callers:
 * only the jump input and the switch that allows jumping.
 */
using UnityEngine;

public class CharacterMotorCS : MonoBehaviour
{
	public bool inputJump;
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
}

[System.Serializable]
public class CharacterMotorJumping
{
	public bool enabled = true;
}
