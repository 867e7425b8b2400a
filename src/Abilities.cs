public enum Abilities
{
    None,
    Jump,
    DoubleJump,
    Forward,
    Backward,
    Rotate
}
