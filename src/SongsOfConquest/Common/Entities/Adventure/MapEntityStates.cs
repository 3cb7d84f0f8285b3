/*
 * The replacement art arrays are indexed by these values, so reordering them changes which texture
 * is shown.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
    public enum MapEntityClaimState
    {
        Unclaimed,
        Claimed,
    }

    public enum BuildingState
    {
        Intact,
        Ruined,
    }
}
