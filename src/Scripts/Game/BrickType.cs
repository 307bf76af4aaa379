// The kind of a brick, as Brick.type holds it
public enum BrickType
{
}
