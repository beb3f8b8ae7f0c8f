// Who the swiper plays: the kicker, or the keeper.
public enum gameMode
{
    Player,
    Keeper
}
