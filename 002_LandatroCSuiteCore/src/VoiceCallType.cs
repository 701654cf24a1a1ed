/*
 * Call shape: Normal (0) or Conference (1). The eight aliases all map to one of these two values.
 */
namespace Landatro.CSuite.Core
{
    public enum VoiceCallType
    {
        Normal,

        Conference,

        OneToOne = Normal,

        oneToOne = Normal,

        OneOnOne = Normal,

        Direct = Normal,

        Friend = Normal,

        OneToMany = Conference,

        GroupCall = Conference,

        Multiple = Conference
    }
}
