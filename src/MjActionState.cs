/// <summary>
/// State of a tile in the local hand as MjAction keeps it in MjState (an int): in the hand, raised
/// by a first click (a second click discards it on our turn), or discarded.
/// </summary>
public enum MjActionState
{
    HAND = 0,
    SETUP = 1,
    OUTHAND = 2,
}
