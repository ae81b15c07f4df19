/// <summary>
/// Where the character is in a round: bobbing before the start, flying, falling after a hit, and
/// lying on the ground.
/// </summary>
public enum CharacterState
{
    WaitingToStart,
    Simulating,
    DroppingToGround,
    DeadOnGround
}
