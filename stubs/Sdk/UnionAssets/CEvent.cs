// Stands in for Stan's Assets' UnionAssets.FLE.CEvent, the event object that src/UnionAssets/FLE's delegates carry.
namespace UnionAssets.FLE
{
    public class CEvent
    {
    }
}
